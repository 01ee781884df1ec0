// Stand-in for the Hardcodet.NotifyIcon.Wpf package (not served by any registry here): the tray
// icon the client declares in App.xaml, on the WinForms NotifyIcon (Windows only).
using System;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Forms = System.Windows.Forms;

[assembly: XmlnsDefinition("http://www.hardcodet.net/taskbar", "Hardcodet.Wpf.TaskbarNotification")]

namespace Hardcodet.Wpf.TaskbarNotification
{
    public enum BalloonIcon { None, Info, Warning, Error }

    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        public static readonly RoutedEvent TrayLeftMouseDownEvent = EventManager.RegisterRoutedEvent(
            "TrayLeftMouseDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskbarIcon));

        private readonly Forms.NotifyIcon icon = new Forms.NotifyIcon { Visible = true };
        private ImageSource iconSource;

        public TaskbarIcon()
        {
            icon.MouseDown += (s, e) =>
            {
                if (e.Button == Forms.MouseButtons.Left) RaiseEvent(new RoutedEventArgs(TrayLeftMouseDownEvent, this));
                else if (e.Button == Forms.MouseButtons.Right && ContextMenu != null) ContextMenu.IsOpen = true;
            };
        }

        public event RoutedEventHandler TrayLeftMouseDown
        {
            add => AddHandler(TrayLeftMouseDownEvent, value);
            remove => RemoveHandler(TrayLeftMouseDownEvent, value);
        }

        public string ToolTipText
        {
            get => icon.Text;
            set => icon.Text = value?.Length > 63 ? value.Substring(0, 63) : value;
        }

        public ImageSource IconSource
        {
            get => iconSource;
            set
            {
                iconSource = value;
                if (value is BitmapSource bitmap)
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    using (var stream = new MemoryStream())
                    {
                        encoder.Save(stream);
                        using (var image = new System.Drawing.Bitmap(stream))
                        {
                            icon.Icon = System.Drawing.Icon.FromHandle(image.GetHicon());
                        }
                    }
                }
            }
        }

        public void ShowBalloonTip(string title, string message, BalloonIcon symbol)
        {
            icon.ShowBalloonTip(5000, title, message, (Forms.ToolTipIcon)Enum.Parse(typeof(Forms.ToolTipIcon), symbol.ToString()));
        }

        public void Dispose() => icon.Dispose();
    }
}
