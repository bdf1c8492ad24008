// Stand-in for Xamarin.Forms: application, pages, navigation, Device and DependencyService, as the
// app's code and the console host (which plays the phone) use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public static class Forms
	{
		internal static readonly HostContext Context = new HostContext ();

		public static void Init () => SynchronizationContext.SetSynchronizationContext (Context);
	}

	public class Application
	{
		static readonly string propertiesFile = Path.Combine (
			Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify),
			Assembly.GetEntryAssembly ()?.GetName ().Name ?? "Xamarin.Forms", "Properties");

		public Application ()
		{
			Current = this;
			if (File.Exists (propertiesFile))
				foreach (var line in File.ReadAllLines (propertiesFile).Select (l => l.Split (new [] { '\t' }, 2)))
					Properties [line [0]] = line [1];
		}

		public static Application Current { get; private set; }
		public Page MainPage { get; set; }
		public IDictionary<string, object> Properties { get; } = new Dictionary<string, object> ();

		protected virtual void OnStart () { }
		protected virtual void OnSleep () { }
		protected virtual void OnResume () { }

		internal void SendStart () => OnStart ();

		/// <summary>
		/// Values are written back with ToString and the constructor reads them in as strings, so a
		/// saved number or bool comes back as a string, unlike Xamarin.Forms, which keeps each
		/// value's type.
		/// </summary>
		internal void SendSleep ()
		{
			OnSleep ();
			Directory.CreateDirectory (Path.GetDirectoryName (propertiesFile));
			File.WriteAllLines (propertiesFile, Properties.Select (p => p.Key + "\t" + p.Value));
		}
	}

	public interface INavigation
	{
		Task PushModalAsync (Page page);
		Task<Page> PopModalAsync ();
	}

	class ModalNavigation : INavigation
	{
		internal static readonly List<Page> Stack = new List<Page> ();
		internal static readonly ModalNavigation Instance = new ModalNavigation ();

		public Task PushModalAsync (Page page)
		{
			Stack.Add (page);
			return Task.CompletedTask;
		}

		public Task<Page> PopModalAsync ()
		{
			var page = Stack.Last ();
			Stack.Remove (page);
			return Task.FromResult (page);
		}
	}

	class Alert
	{
		internal static Alert Open; // until it is answered
		internal string Title, Message, Accept, Cancel;
		internal readonly TaskCompletionSource<bool> Answer = new TaskCompletionSource<bool> ();
	}

	public class Page : VisualElement
	{
		public string Title { get; set; }
		public FileImageSource Icon { get; set; }
		public Thickness Padding { get; set; }
		public INavigation Navigation => ModalNavigation.Instance;

		public Task<bool> DisplayAlert (string title, string message, string accept, string cancel)
		{
			Alert.Open = new Alert { Title = title, Message = message, Accept = accept, Cancel = cancel };
			return Alert.Open.Answer.Task;
		}

		public bool SendBackButtonPressed () => OnBackButtonPressed ();

		protected virtual bool OnBackButtonPressed ()
		{
			if (!ModalNavigation.Stack.Contains (this))
				return false;
			ModalNavigation.Stack.Remove (this);
			return true;
		}
	}

	public class ContentPage : Page
	{
		public View Content { get; set; }
	}

	public class NavigationPage : Page
	{
		public NavigationPage (Page root)
		{
			CurrentPage = root;
		}

		public Page CurrentPage { get; }

		/// <summary>
		/// The body is empty, so nothing is recorded on the page, unlike Xamarin.Forms, which sets
		/// the attached property.
		/// </summary>
		public static void SetHasBackButton (Page page, bool value) { }
	}

	public class MasterDetailPage : Page
	{
		bool isPresented;

		public Page Master { get; set; }
		public Page Detail { get; set; }
		public bool IsGestureEnabled { get; set; } = true;

		public bool IsPresented {
			get => isPresented;
			set {
				if (isPresented == value)
					return;
				isPresented = value;
				IsPresentedChanged?.Invoke (this, EventArgs.Empty);
			}
		}

		public event EventHandler IsPresentedChanged;
	}

	public static class Device
	{
		public static TargetPlatform OS => TargetPlatform.Android;
		public static TargetIdiom Idiom { get; set; } = TargetIdiom.Phone;

		public static double GetNamedSize (NamedSize size, Type targetElementType) =>
			new [] { 10.0, 14, 17, 22 } [(int)size];

		public static void OpenUri (Uri uri) => Console.WriteLine ("open " + uri);

		/// <summary>
		/// Always hands back the Android argument and ignores the other two, unlike Xamarin.Forms,
		/// which picks the value for the platform it runs on.
		/// </summary>
		public static T OnPlatform<T> (T iOS, T Android, T WinPhone) => Android;
	}

	public static class DependencyService
	{
		static readonly Dictionary<Type, object> implementations = new Dictionary<Type, object> ();

		public static void Register<T, TImpl> () where T : class where TImpl : class, T, new() =>
			implementations [typeof (T)] = new TImpl ();

		public static T Get<T> () where T : class =>
			implementations.TryGetValue (typeof (T), out var implementation) ? (T)implementation : null;
	}
}
