public delegate void ButtonClickedDelegate();
