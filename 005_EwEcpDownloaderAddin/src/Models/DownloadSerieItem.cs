using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EwEcpDownloaderAddin.Models
{
    /// <summary>
    /// One package download of the browser, shown in the download list. Items are equal by file
    /// name, so a file already in the list is not downloaded twice.
    /// </summary>
    public class DownloadSerieItem : INotifyPropertyChanged
    {
        private string status;
        private bool processFinished;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        public string Status
        {
            get => status;
            set => SetField(ref status, value);
        }

        public bool ProcessFinished
        {
            get => processFinished;
            set => SetField(ref processFinished, value);
        }

        public override bool Equals(object obj) => obj is DownloadSerieItem other && Name == other.Name;

        public override int GetHashCode() => Name?.GetHashCode() ?? 0;

        /// <summary>
        /// Tells the list only of real changes, so a download reported finished twice is handled once.
        /// </summary>
        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
