/*
 * Shows an OAuth authorization page in WebView2 until the browser is sent to the redirect URI.
 * That navigation is cancelled, its query parsed, and the window closed with a true result only
 * when a non-empty code is present; the static ShowDialog keeps one window open and hands the
 * outcome to a callback.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Specialized;
using System.Web;
using System.Windows;

namespace Mirolor.Client.Ui
{
  /// <summary>
  /// Logica di interazione per OAuthLoginWindow.xaml
  /// </summary>
  public partial class OAuthLoginWindow
  {
    private static OAuthLoginWindow Instance;
    private readonly string _redirectUri;

    public NameValueCollection QueryParams { get; private set; }

    public OAuthLoginWindow(string authUrl, string redirectUri)
    {
      InitializeComponent();

      _redirectUri = redirectUri;

      ResizeAndCenterWindow();

      InitializeAsync(authUrl);
    }

    private void ResizeAndCenterWindow()
    {
      // Example: a 1920x1040 work area gives a 960x800 window at left 480, top 120.
      var displayConfig = new Size(2, 1.3);

      var screenWidth = SystemParameters.WorkArea.Width;
      var screenHeight = SystemParameters.WorkArea.Height;

      Width = screenWidth / displayConfig.Width;
      Height = screenHeight / displayConfig.Height;

      Left = (screenWidth - Width) / 2;
      Top = (screenHeight - Height) / 2;
    }

    private async void InitializeAsync(string authUrl)
    {
      await WebView.EnsureCoreWebView2Async();
      WebView.Source = new Uri(authUrl);
    }

    private void WebView_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
    {
      var uri = new Uri(e.Uri);

      // Case-insensitive prefix match on the whole URI string; cancelling keeps the WebView from
      // loading the redirect target.
      if (uri.ToString().StartsWith(_redirectUri, StringComparison.OrdinalIgnoreCase))
      {
        e.Cancel = true;
        QueryParams = HttpUtility.ParseQueryString(uri.Query);
        CloseDialog(!string.IsNullOrEmpty(QueryParams["code"]));
      }
    }

    private void CloseDialog(bool dialogRes)
    {
      DialogResult = dialogRes;

      Close();
    }

    public static void ShowDialog(string url, string redirectUri, Action<NameValueCollection> callback)
    {
      // BeginInvoke returns to the caller at once; the callback later runs on the UI thread after
      // the modal window closes.
      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
      {
        Instance?.Close();

        Instance = new OAuthLoginWindow(url, redirectUri)
        {
          Title = "Login OAuth",
          Topmost = true
        };

        if (Instance.ShowDialog() == true && Instance.QueryParams != null)
        {
          callback?.Invoke(Instance.QueryParams);
          ((App)Application.Current).ShowInfo("Generazione token", "Login per generazione token avvenuta con successo.");
        }
        else
        {
          // Used whenever the dialog did not return true, including a redirect without a code, so
          // the callback then gets this fixed collection instead of the redirect's query.
          var errorParams = new NameValueCollection
          {
            { "error", "Errore" },
            { "error_description", "operazione annullata dall'utente" }
          };
          callback?.Invoke(errorParams);
          ((App)Application.Current).ShowError("Errore OAuth", $"{errorParams["error"]}: {errorParams["error_description"]}");
        }
      }));
    }
  }
}
