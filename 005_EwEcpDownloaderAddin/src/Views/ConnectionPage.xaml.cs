using System.Windows;

namespace EwEcpDownloaderAddin.Views
{
    /// <summary>
    /// First page of the side panel: the user connects to the portal from here.
    /// </summary>
    public partial class ConnectionPage : Window
    {
        public delegate void UserClickOnConnectEventHandler(ConnectionPage sender);

        public event UserClickOnConnectEventHandler UserClickOnConnectEvent;

        public ConnectionPage()
        {
            InitializeComponent();
        }

        private void ConnectButton_Click(object sender, RoutedEventArgs e)
        {
            UserClickOnConnectEvent?.Invoke(this);
        }
    }
}
