namespace Assets
{
    public class ExitWindowController : WindowController
    {
        public void ShowExitWindow()
        {
            Show();
        }
    }
}
