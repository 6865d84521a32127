/*
 * A WindowController that adds the placement position and scroll pivot MenuController reads.
 */
using Assets;
using UnityEngine;


public class LoadingWindowController : WindowController {

    public Transform ScrollPivotPosition;
    public Transform OnEnabledPosition;
}
