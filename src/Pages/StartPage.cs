/*
 * A home page that loads a web address in a hidden WebView while a centered activity spinner runs.
 * When navigation reports success, the spinner stops and hides and the web view is shown. On any
 * other result the spinner keeps running and the web view stays hidden.
 */
using Xamarin.Forms;

namespace CyneVex.Pages
{
	class StartPage : ContentPage
	{
		ActivityIndicator ac;
		WebView webView;

		public StartPage ()
		{
			ac = new ActivityIndicator { 
				HorizontalOptions = LayoutOptions.Center, 
				VerticalOptions = LayoutOptions.Center,
				Color = Color.Blue,
				IsRunning = true,
				IsVisible = true
			};

			webView = new WebView {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Source = new UrlWebViewSource{ Url = "http://home.example/" },
				IsVisible = false
			};

			Title = "Home";

			webView.Navigated += webView_Navigated;

			var container = new AbsoluteLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children =  { ac, webView }
			};

			// Position is proportional, so 0.5, 0.5 with auto size centers the spinner in the
			// layout.
			AbsoluteLayout.SetLayoutFlags (ac, AbsoluteLayoutFlags.PositionProportional);
			AbsoluteLayout.SetLayoutBounds (ac, new Rectangle (0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

			AbsoluteLayout.SetLayoutFlags (webView, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
			// Only width and height are proportional, so X is an absolute 0 and Y an absolute
			// −222, which shifts the full-size view up by 222 units.
			AbsoluteLayout.SetLayoutBounds (webView, new Rectangle (0, - 222, 1, 1));

			Content = container;
		}

		void webView_Navigated (object sender, WebNavigatedEventArgs e)
		{
			if (e.Result == WebNavigationResult.Success) {
				ac.IsRunning = false;
				ac.IsVisible = false;
				webView.IsVisible = true;
			}
		}
	}
}
