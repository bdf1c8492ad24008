/*
 * A page titled CyneVex that fills an absolute layout with a single background image. Tablets get
 * one asset and all other devices another.
 */
using Xamarin.Forms;

namespace CyneVex.Pages
{
	class LaunchPage : ContentPage
	{
		public LaunchPage ()
		{
			Title = "CyneVex";

			Image image = new Image {
				Aspect = Aspect.AspectFill,
			};

			if (Device.Idiom == TargetIdiom.Tablet) {
				image.Source = ImageSource.FromFile ("backgroundportrait");
			} else {
				image.Source = ImageSource.FromFile ("cynevexb");
			}

			var container = new AbsoluteLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children =  { image }
			};

			// Only X and size are proportional, so bounds 0, 0, 1, 1 make the image span the full
			// width and height, while Y stays at an absolute 0.
			AbsoluteLayout.SetLayoutFlags (image, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
			AbsoluteLayout.SetLayoutBounds (image, new Rectangle (0, 0, 1, 1));

			Content = container;
		}
	}
}
