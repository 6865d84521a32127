public class RateMessageBox : WindowController
{
}
