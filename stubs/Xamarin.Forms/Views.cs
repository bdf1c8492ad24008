// Stand-in for Xamarin.Forms: the elements, layouts, controls and cells that the app's code builds.
// Nothing is measured or drawn; properties hold their value and events are raised as on a phone.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Xamarin.Forms
{
	public sealed class BindableProperty
	{
		internal BindableProperty () { }
	}

	public class BindableObject
	{
		readonly Dictionary<BindableProperty, string> bindings = new Dictionary<BindableProperty, string> ();
		readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object> ();
		object bindingContext;

		public object BindingContext {
			get => bindingContext;
			// Each bound property is filled once, by a single reflected property whose name is the
			// whole path, and is never updated afterwards, unlike Xamarin.Forms, which follows
			// dotted paths and property change notifications.
			set {
				bindingContext = value;
				foreach (var binding in bindings)
					values [binding.Key] = value?.GetType ().GetProperty (binding.Value)?.GetValue (value);
			}
		}

		/// <summary>
		/// Only the path is stored, so the value stays empty until BindingContext is set again,
		/// unlike Xamarin.Forms, which applies the binding to the current context at once.
		/// </summary>
		public void SetBinding (BindableProperty targetProperty, string path) => bindings [targetProperty] = path;

		protected object GetValue (BindableProperty property) => values.TryGetValue (property, out var value) ? value : null;

		protected void SetValue (BindableProperty property, object value) => values [property] = value;
	}

	public class Element : BindableObject { }

	public class FocusEventArgs : EventArgs { }

	public class VisualElement : Element
	{
		public double Opacity { get; set; } = 1;
		public bool IsVisible { get; set; } = true;
		public Color BackgroundColor { get; set; }
		public double WidthRequest { get; set; } = -1;
		public double HeightRequest { get; set; } = -1;
		public double Width { get; } = -1;
		public double Height { get; } = -1;

		public event EventHandler<FocusEventArgs> Focused;
		public event EventHandler<FocusEventArgs> Unfocused;

		/// <summary>
		/// Always raises Focused and returns true, unlike Xamarin.Forms, which reports whether the
		/// element could take focus.
		/// </summary>
		public bool Focus ()
		{
			Focused?.Invoke (this, new FocusEventArgs ());
			return true;
		}

		public void Unfocus () => Unfocused?.Invoke (this, new FocusEventArgs ());
	}

	public class TapGestureRecognizer
	{
		public event EventHandler Tapped;

		internal void SendTapped (View sender) => Tapped?.Invoke (sender, EventArgs.Empty);
	}

	public class View : VisualElement
	{
		public Thickness Margin { get; set; }
		public LayoutOptions HorizontalOptions { get; set; }
		public LayoutOptions VerticalOptions { get; set; }
		public IList<TapGestureRecognizer> GestureRecognizers { get; } = new List<TapGestureRecognizer> ();
	}

	public class Layout : View
	{
		public Thickness Padding { get; set; }
	}

	public class Layout<T> : Layout where T : View
	{
		public Layout () : this (new List<T> ()) { }

		protected Layout (IList<T> children)
		{
			Children = children;
		}

		public IList<T> Children { get; }
	}

	public class StackLayout : Layout<View> { }

	public class AbsoluteLayout : Layout<View>
	{
		public static double AutoSize => -1;

		/// <summary>
		/// Both setters have empty bodies, so no flags or bounds are kept, unlike Xamarin.Forms.
		/// </summary>
		public static void SetLayoutFlags (BindableObject bindable, AbsoluteLayoutFlags flags) { }

		public static void SetLayoutBounds (BindableObject bindable, Rectangle bounds) { }
	}

	public class Grid : Layout<View>
	{
		public Grid () : base (new GridChildren ()) { }

		public new GridChildren Children => (GridChildren)base.Children;
		public double RowSpacing { get; set; }
		public double ColumnSpacing { get; set; }
		public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition> ();
		public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition> ();

		public class GridChildren : List<View>
		{
			/// <summary>
			/// The cell position arguments are ignored and the view is only appended, unlike
			/// Xamarin.Forms, which sets the child's row and column.
			/// </summary>
			public void Add (View view, int left, int top) => Add (view);

			public void Add (View view, int left, int right, int top, int bottom) => Add (view);
		}
	}

	public class ContentView : Layout
	{
		public View Content { get; set; }
	}

	public class Frame : ContentView
	{
		public bool HasShadow { get; set; }
		public Color OutlineColor { get; set; }
	}

	public class ScrollView : Layout
	{
		public View Content { get; set; }
	}

	public class Label : View
	{
		public string Text { get; set; }
		public Color TextColor { get; set; }
		public double FontSize { get; set; }
		public string FontFamily { get; set; }
		public LineBreakMode LineBreakMode { get; set; }
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs (string oldTextValue, string newTextValue)
		{
			OldTextValue = oldTextValue; NewTextValue = newTextValue;
		}

		public string OldTextValue { get; }
		public string NewTextValue { get; }
	}

	public class Entry : View
	{
		string text;

		public string Text {
			get => text;
			set {
				if (text == value)
					return;
				var old = text;
				text = value;
				TextChanged?.Invoke (this, new TextChangedEventArgs (old, value));
			}
		}

		public string Placeholder { get; set; }
		public Color TextColor { get; set; }
		public double FontSize { get; set; }
		public Keyboard Keyboard { get; set; }

		public event EventHandler<TextChangedEventArgs> TextChanged;
	}

	public class Button : View
	{
		public string Text { get; set; }

		public event EventHandler Clicked;

		public void SendClicked () => Clicked?.Invoke (this, EventArgs.Empty);
	}

	public class BoxView : View
	{
		public Color Color { get; set; }
	}

	public class Image : View
	{
		public ImageSource Source { get; set; }
		public Aspect Aspect { get; set; }
	}

	public class ImageSource
	{
		public static ImageSource FromFile (string file) => new FileImageSource { File = file };
	}

	public class FileImageSource : ImageSource
	{
		public string File { get; set; }

		public static implicit operator FileImageSource (string file) => new FileImageSource { File = file };
	}

	public class Picker : View
	{
		int selectedIndex = -1;

		public IList<string> Items { get; } = new List<string> ();
		public Color TextColor { get; set; }

		public int SelectedIndex {
			get => selectedIndex;
			set {
				if (selectedIndex == value)
					return;
				selectedIndex = value;
				SelectedIndexChanged?.Invoke (this, EventArgs.Empty);
			}
		}

		public event EventHandler SelectedIndexChanged;
	}

	public class ValueChangedEventArgs : EventArgs
	{
		public double NewValue { get; }
	}

	// No slider is on any page: they are made and never shown, so none moves.
	public class Slider : View
	{
		/// <summary>
		/// Minimum, maximum and value are dropped here, unlike Xamarin.Forms, which stores them.
		/// </summary>
		public Slider (double min, double max, double val) { }

		public event EventHandler<ValueChangedEventArgs> ValueChanged;
	}

	public class Stepper : View { }

	public class ActivityIndicator : View
	{
		public Color Color { get; set; }
		public bool IsRunning { get; set; }
	}

	public class WebViewSource { }

	public class UrlWebViewSource : WebViewSource
	{
		public string Url { get; set; }
	}

	public class WebNavigatedEventArgs : EventArgs
	{
		public WebNavigationResult Result { get; set; }
	}

	public class WebView : View
	{
		public WebViewSource Source { get; set; }

		public event EventHandler<WebNavigatedEventArgs> Navigated;
	}

	public class Cell : Element
	{
		public double Height { get; set; } = -1;
	}

	public class TextCell : Cell
	{
		public static readonly BindableProperty TextProperty = new BindableProperty ();

		public string Text => GetValue (TextProperty)?.ToString ();
	}

	public class ImageCell : TextCell
	{
		public static readonly BindableProperty ImageSourceProperty = new BindableProperty ();
	}

	public class DataTemplate
	{
		readonly Func<object> loadTemplate;

		public DataTemplate (Func<object> loadTemplate)
		{
			this.loadTemplate = loadTemplate;
		}

		public object CreateContent () => loadTemplate ();
	}

	public class SelectedItemChangedEventArgs : EventArgs
	{
		public SelectedItemChangedEventArgs (object selectedItem)
		{
			SelectedItem = selectedItem;
		}

		public object SelectedItem { get; }
	}

	public class ListView : View
	{
		object selectedItem;

		public IEnumerable ItemsSource { get; set; }
		public DataTemplate ItemTemplate { get; set; }
		public bool HasUnevenRows { get; set; }
		public SeparatorVisibility SeparatorVisibility { get; set; }

		public object SelectedItem {
			get => selectedItem;
			set {
				if (selectedItem == value)
					return;
				selectedItem = value;
				ItemSelected?.Invoke (this, new SelectedItemChangedEventArgs (value));
			}
		}

		public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
	}
}
