// Stand-in for the phone that runs a Xamarin.Forms app: a console host. It prints the visible page
// after each command and takes typed commands: tap N, type N TEXT, pick N I, back, an alert's
// button text, quit. One thread runs the app, as a phone's UI thread does.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Xamarin.Forms
{
	class HostContext : SynchronizationContext
	{
		readonly BlockingCollection<Action> queue = new BlockingCollection<Action> ();
		int pending;

		/// <summary>
		/// Unlike the base SynchronizationContext, whose Post hands the callback to the thread
		/// pool, this one queues it for RunPending to run on the host's own thread;
		/// OperationStarted and OperationCompleted, which do nothing in the base class, here count
		/// the async void handlers still pending.
		/// </summary>
		public override void Post (SendOrPostCallback d, object state) => queue.Add (() => d (state));
		public override void OperationStarted () => Interlocked.Increment (ref pending);
		public override void OperationCompleted () => Interlocked.Decrement (ref pending);

		// Runs posted continuations until no async void handler is pending, or one waits for an alert.
		internal void RunPending ()
		{
			while (true) {
				while (queue.TryTake (out var work))
					work ();
				if (pending == 0 || Alert.Open != null)
					return;
				queue.Take () ();
			}
		}
	}

	public static class ConsoleHost
	{
		public static void Run (Application app)
		{
			app.SendStart ();
			var shown = new List<object> ();
			for (string line = ""; line != null && line != "quit"; line = Console.ReadLine ()) {
				if (!Command (app, line.Trim (), shown))
					break;
				Forms.Context.RunPending ();
				shown = Show (app);
			}
			app.SendSleep ();
		}

		// Returns false when the app ends (back that no page handles).
		static bool Command (Application app, string line, List<object> shown)
		{
			var words = line.Split (new [] { ' ' }, 3);
			var alert = Alert.Open;
			if (alert != null && (line == alert.Accept || line == alert.Cancel)) {
				Alert.Open = null;
				alert.Answer.SetResult (line == alert.Accept);
				return true;
			}
			if (words [0] == "back")
				return (ModalNavigation.Stack.LastOrDefault () ?? app.MainPage).SendBackButtonPressed ();
			if (words.Length < 2 || !int.TryParse (words [1], out var n) || n < 1 || n > shown.Count)
				return true;
			var target = shown [n - 1];
			if (words [0] == "tap" && target is Button button)
				button.SendClicked ();
			else if (words [0] == "tap" && target is Image image)
				foreach (var tap in image.GestureRecognizers.ToList ())
					tap.SendTapped (image);
			else if (words [0] == "tap" && target is ListItem item)
				item.List.SelectedItem = item.Item;
			else if (words [0] == "pick" && target is Picker picker && words.Length > 2 && int.TryParse (words [2], out var index))
				picker.SelectedIndex = index;
			else if (words [0] == "type" && target is Entry entry) {
				entry.Focus ();
				foreach (var key in words.Length > 2 ? words [2] : "")
					entry.Text += key;
				entry.Unfocus ();
			}
			return true;
		}

		class ListItem
		{
			internal ListView List;
			internal object Item;
		}

		static List<object> Show (Application app)
		{
			var page = ModalNavigation.Stack.LastOrDefault () ?? app.MainPage;
			if (page is MasterDetailPage menu)
				page = menu.IsPresented ? menu.Master : menu.Detail;
			if (page is NavigationPage navigation)
				page = navigation.CurrentPage;
			Console.WriteLine ("== " + page.Title + " ==");
			var shown = new List<object> ();
			Show ((page as ContentPage)?.Content, shown);
			if (Alert.Open is Alert alert)
				Console.WriteLine ($"!! {alert.Title}: {alert.Message} [{alert.Accept}] [{alert.Cancel}]");
			return shown;
		}

		static void Show (View view, List<object> shown)
		{
			void Numbered (object target, string text)
			{
				shown.Add (target);
				Console.WriteLine ($"[{shown.Count}] {text}");
			}
			switch (view) {
			case Label label when !string.IsNullOrEmpty (label.Text):
				Console.WriteLine (label.Text);
				break;
			case Entry entry:
				Numbered (entry, "entry: " + (string.IsNullOrEmpty (entry.Text) ? entry.Placeholder : entry.Text));
				break;
			case Button button:
				Numbered (button, "button: " + button.Text);
				break;
			case Picker picker:
				Numbered (picker, $"picker: {(picker.SelectedIndex >= 0 ? picker.Items [picker.SelectedIndex] : "")} ({string.Join (", ", picker.Items)})");
				break;
			case Image image when image.GestureRecognizers.Count > 0:
				Numbered (image, "image: " + (image.Source as FileImageSource)?.File);
				break;
			case ListView list:
				foreach (var item in list.ItemsSource) {
					var cell = (TextCell)list.ItemTemplate.CreateContent ();
					cell.BindingContext = item;
					Numbered (new ListItem { List = list, Item = item }, "item: " + cell.Text);
				}
				break;
			case ScrollView scroll:
				Show (scroll.Content, shown);
				break;
			case ContentView content:
				Show (content.Content, shown);
				break;
			case Layout<View> layout:
				foreach (var child in layout.Children)
					Show (child, shown);
				break;
			}
		}
	}
}
