/*
 * Builds the side menu page: a list of entries, the logo and a version label stacked vertically.
 * Each entry carries a name, an icon, a target page type and an id. MainPage subscribes to this
 * list's ItemSelected through publicitems and acts on those values. Layout and separators differ
 * between iOS and other platforms.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using CyneVex.Pages;
using CyneVex.Classes;

namespace CyneVex
{
	public class MasterPage : ContentPage
	{
		ListView menuitems;
		Label link;
		public double rainatt = new double ();
		/// <summary>
		/// Exposes the menu list so MainPage can subscribe to ItemSelected; both platform branches
		/// assign it in the constructor.
		/// </summary>
		public ListView publicitems { get { return menuitems; } }

		public MasterPage ()
		{

			link = new Label ();

			Title = "CyneVex";
			List<MenuItems> data = new List<MenuItems> ();
			data.Add (new MenuItems () { name = "System Noise Figure", iconsrc = "snf4", TargetType = typeof(SnfPage) });
			data.Add (new MenuItems () { name = "Antenna Alignment", iconsrc = "antalign4", TargetType = typeof(AntAlignPage) });
			data.Add (new MenuItems () { name = "NF Noise Temperature", iconsrc = "nf4", TargetType = typeof(NfNoisePage) });
			data.Add (new MenuItems () { name = "Antenna Gain Calculations", iconsrc = "agc4", TargetType = typeof(AgcPage) });
			data.Add (new MenuItems () { name = "C/N", iconsrc = "cn4", TargetType = typeof(CarrierToNoisePage) });
			data.Add (new MenuItems () { name = "G/T Calculations", iconsrc = "gt4", TargetType = typeof(GtPage) });
			// MainPage checks ids 1 and 2 before TargetType and treats them as external links, so
			// Contact us never opens LaunchPage. The other entries keep id 0 and open their
			// TargetType.
			data.Add (new MenuItems () { name = "Website", iconsrc = "home4", id = 2});
			data.Add (new MenuItems () { name = "Contact us", iconsrc = "mail4", TargetType = typeof(LaunchPage), id = 1 });
			link.Text = "http://www.company.example";
			link.TextColor = Color.Blue;
			link.Margin = new Thickness (14, 0, 0, 0);
			link.VerticalOptions = LayoutOptions.End;
			NavigationPage.SetHasBackButton (this, false);
			Image smwimage = new Image {
				Source = ImageSource.FromFile ("smwlogo.png"),
			};
			smwimage.WidthRequest = 128;
			smwimage.HeightRequest = 33;
			smwimage.Margin = new Thickness (14, 2, 0, 0);
			smwimage.HorizontalOptions = LayoutOptions.Start;

			Label version = new Label () {
				FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label))
			};
			// Version is read once at construction, so a later change to it does not update this
			// label.
			version.Text = String.Format ("Version {0}", App.GlobalParameters.Version);
			version.TextColor = Color.Gray;
			version.Margin = new Thickness (14, 0, 0, 0);
			// iOS gets a small top-left padding and default separators; other platforms get a
			// larger top padding, list margins and no separators.
			if (Device.OS == TargetPlatform.iOS) {

				menuitems = new ListView () {
					ItemsSource = data,
					ItemTemplate = new DataTemplate (() => {
						// Text and image are bound by property name to each MenuItems object, so
						// renaming name or iconsrc breaks these bindings without a compile error.
						var cell = new CustomImageCell ();
						cell.SetBinding (TextCell.TextProperty, "name");
						cell.SetBinding (ImageCell.ImageSourceProperty, "iconsrc");
						return cell;
					}),
					HasUnevenRows = true,
					SeparatorVisibility = SeparatorVisibility.Default,
				};
				Padding = new Thickness (5, 5, 0, 0);

			
			} else {
				menuitems = new ListView {
					ItemsSource = data,
					HasUnevenRows = true,
					ItemTemplate = new DataTemplate (() => {
						var cell = new CustomImageCell ();
						cell.SetBinding (TextCell.TextProperty, "name");
						cell.SetBinding (ImageCell.ImageSourceProperty, "iconsrc");
						return cell;
					}),
					Margin = new Thickness (0, 4, 0, 14),
					SeparatorVisibility = SeparatorVisibility.None,

				};
				Padding = new Thickness (0, 20, 0, 0);

			}
			var tapGestureRecognizer = new TapGestureRecognizer ();
			tapGestureRecognizer.Tapped += (s, e) => {
				Device.OpenUri(new Uri("http://www.company.example"));

			};

			// Tapping the logo opens the website through the device's URI handler.
			smwimage.GestureRecognizers.Add (tapGestureRecognizer);
			var ArrowLinkClick = new TapGestureRecognizer();
			ArrowLinkClick.Tapped += (s, e) => {
				Device.OpenUri(new Uri("http://www.company.example"));

			};

			link.GestureRecognizers.Add (ArrowLinkClick);
			Icon = (FileImageSource)"hamburger.png";

			Content = new StackLayout {
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children = { menuitems, smwimage, version}


			};
		}
	}


	/// <summary>
	/// One menu entry: display text, icon file name, the page type created on selection, and an id
	/// that MainPage checks first for link entries.
	/// </summary>
	class MenuItems
	{
		public string name { get; set; }
		public string iconsrc { get; set; }
		public Type TargetType { get; set; }

		public int id { get; set; }
	}
}
