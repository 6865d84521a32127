/*
 * Static lazy lookups for the scene's AudioController and GameController: the first get searches
 * the scene with FindObjectOfType and caches the result.
 */
using UnityEngine;

public static class Game {
    static AudioController audioController;
    public static AudioController AudioController
    {
        get
        {
            // Unity's overloaded == treats a destroyed object as null, so after a scene reload the
            // stale cache is replaced by a fresh search.
            if (audioController == null)
            {
                audioController = GameObject.FindObjectOfType<AudioController>();
            }

            return audioController;
        }
        private set { audioController = value; }
    }

    static GameController gameController;
    public static GameController GameController
    {
        get
        {
            if (gameController == null)
            {
                gameController = GameObject.FindObjectOfType<GameController>();
            }

            return gameController;
        }
        private set { gameController = value;}
    }
}
