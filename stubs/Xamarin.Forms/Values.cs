// Stand-in for Xamarin.Forms: the value types and enums that the app's code names. Nothing is laid
// out, so they hold nothing that no caller reads.
using System;

namespace Xamarin.Forms
{
	public enum NamedSize { Micro, Small, Medium, Large }
	public enum TargetPlatform { iOS, Android }
	public enum TargetIdiom { Phone, Tablet }
	public enum Aspect { AspectFill }
	public enum LineBreakMode { WordWrap }
	public enum SeparatorVisibility { Default, None }
	public enum GridUnitType { Absolute, Star, Auto }
	public enum WebNavigationResult { Success }

	[Flags]
	public enum AbsoluteLayoutFlags
	{
		None = 0, XProportional = 1, YProportional = 2, WidthProportional = 4, HeightProportional = 8,
		PositionProportional = 3, SizeProportional = 12, All = 15
	}

	public struct Color
	{
		/// <summary>
		/// The arguments are dropped, so every Color here is the same and has no components to
		/// read, unlike Xamarin.Forms, which keeps R, G, B and A.
		/// </summary>
		public Color (double r, double g, double b, double a) { }

		public static Color FromRgba (double r, double g, double b, double a) => new Color (r, g, b, a);

		public static readonly Color Black = new Color (0, 0, 0, 1);
		public static readonly Color White = new Color (1, 1, 1, 1);
		public static readonly Color Gray = new Color (0.5, 0.5, 0.5, 1);
		public static readonly Color Blue = new Color (0, 0, 1, 1);
		public static readonly Color Green = new Color (0, 0.5, 0, 1);
		public static readonly Color Transparent = new Color (1, 1, 1, 0);
	}

	public struct Thickness
	{
		public Thickness (double left, double top, double right, double bottom) { }
	}

	public struct Rectangle
	{
		public Rectangle (double x, double y, double width, double height) { }
	}

	public struct LayoutOptions
	{
		public static readonly LayoutOptions Start = new LayoutOptions ();
		public static readonly LayoutOptions Center = new LayoutOptions ();
		public static readonly LayoutOptions End = new LayoutOptions ();
		public static readonly LayoutOptions EndAndExpand = new LayoutOptions ();
		public static readonly LayoutOptions FillAndExpand = new LayoutOptions ();
	}

	public struct GridLength
	{
		public GridLength (double value) { }

		public GridLength (double value, GridUnitType type) { }

		public static implicit operator GridLength (double value) => new GridLength (value);
	}

	public class RowDefinition
	{
		public GridLength Height { get; set; }
	}

	public class ColumnDefinition
	{
		public GridLength Width { get; set; }
	}

	public class Keyboard
	{
		public static readonly Keyboard Numeric = new Keyboard ();
	}
}
