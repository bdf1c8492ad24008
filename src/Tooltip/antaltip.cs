/*
 * Builds a modal help page with a heading and a short description for each antenna alignment
 * value, stacked in one grid column, and closes itself when Ok is pressed. The constructor does
 * all the work: it creates label pairs, sets their text and font size, places them in fixed-height
 * grid rows, then wraps the grid in an AbsoluteLayout inside a ScrollView. ButtonClicked pops the
 * modal stack, so the page is meant to be shown with PushModalAsync.
 */
using System;

using Xamarin.Forms;

namespace CyneVex.Tooltip
{
	public class antaltippage : ContentPage
	{
		public antaltippage()
		{
			Title = "Tooltips - Antenna Alignment";

			var button = new Button
			{
				Text = "Ok",
			};
			button.Clicked += ButtonClicked;

			// The 40-unit top padding plus the 33-unit Y offset set on the grid below puts the
			// first row 73 units below the top of the page.
			Padding = new Thickness (8, 40, 0, 0);

			//stuff
			var latitude1 = new Label ();
			// Each value uses a pair of labels: the one ending in 1 holds the heading at default
			// size, the one ending in 2 holds the description at the small named size.
			var latitude2 = new Label ();

			var longitude1 = new Label ();
			var longitude2 = new Label ();

			var satpos1 = new Label ();
			var satpos2 = new Label ();

			var azimuth1 = new Label ();
			var azimuth2 = new Label ();

			var polarization1 = new Label ();
			var polarization2 = new Label ();

			var elevation1 = new Label ();
			var elevation2 = new Label ();

			var distance1 = new Label ();
			var distance2 = new Label ();


			//set props
			//lat
			latitude1.Text = "Latitude";
			latitude2.Text = "Latitude of dish location.";
			latitude2.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//long
			longitude1.Text = "Longitude";
			longitude2.Text = "Longitude of dish location.";
			longitude2.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//satpos
			satpos1.Text = "Satellite position";
			satpos2.Text = "Satellite position.";
			satpos2.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//azim
			azimuth1.Text = "Azimuth angle";
			azimuth2.Text = "How to align the dish by the compass.";
			azimuth2.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//polangle
			polarization1.Text = "Polarization angle";
			// WordWrap lets this longer description break onto more lines inside its 40-unit row.
			polarization2.LineBreakMode = LineBreakMode.WordWrap;
			polarization2.Text = "Note that ASTRA satellites differ from standard polarization.";
			polarization2.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//norm elev angle
			elevation1.Text = "Elevation angle";
			elevation2.Text = "Angle of inclination.";
			elevation2.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//dist to sat
			distance1.Text = "Distance to satellite";
			distance2.Text = "Needed for C/N calculation.";
			distance2.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));
			
			var grid = new Grid
			{
				RowSpacing = 1,
				ColumnSpacing = 6,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.EndAndExpand
			};
			// X and size are proportional while Y is absolute, so bounds (0, 33, 1, 1) mean the
			// left edge, 33 units down, and the full width and height of the AbsoluteLayout.
			AbsoluteLayout.SetLayoutFlags (grid, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
			AbsoluteLayout.SetLayoutBounds (grid, new Rectangle (0, 33, 1, 1));

			// Each value takes three rows: a 20-unit heading, a 40-unit description and a 20-unit
			// gap, so value k starts at row 3k; distance (k = 6) uses rows 18 and 19.
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//0
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//1
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//2
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//3
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//4
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//5
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//6
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//7
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//8
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//9
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//10
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//11
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//12
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//13
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//14
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//15
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//16
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//17
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//18
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//19
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//20
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//21
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//22
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//23
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//24
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//25
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//26

			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (1, GridUnitType.Auto)});
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//28
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});

			//								--------ROW--------	
			//								--------STUFF--------	
			//										 0						
			grid.Children.Add (latitude1,		0,1,	0,1		);	//0
			// The arguments are left, right, top, bottom, and right and bottom are exclusive, so
			// 0,1,1,2 means column 0, row 1 only.
			grid.Children.Add (latitude2,	0,1,	1,2		);	//1
			grid.Children.Add (longitude1,		0,1,	3,4		);	//2
			grid.Children.Add (longitude2,	0,1,	4,5		);	//3
			grid.Children.Add (satpos1,	0,1,	6,7		);	//4
			grid.Children.Add (satpos2,	0,1,	7,8		);	//5
			grid.Children.Add (azimuth1,		0,1,	9,10	);	//6
			grid.Children.Add (azimuth2,	0,1,	10,11	);	//7
			grid.Children.Add (polarization1,	0,1,	12,13 	);	//8
			grid.Children.Add (polarization2,	0,1,	13,14 	);	//9
			grid.Children.Add (elevation1,		0,1,	15,16	);	//10
			grid.Children.Add (elevation2,		0,1,	16,17	);	//11
			grid.Children.Add (distance1,		0,1,	18,19	);	//12
			grid.Children.Add (distance2,		0,1,	19,20	);	//13
			// Bottom 23 is exclusive, so the button spans rows 21 and 22: 20 + 40 units plus one
			// unit of row spacing, 61 in all.
			grid.Children.Add (button,		0,1,	21,23	);	//14


			var scroller = new ScrollView();

			var absoluteLayout = new AbsoluteLayout();

			absoluteLayout.Children.Add(grid);

			scroller.Content = absoluteLayout;

			Content = scroller;
		}
		/// <summary>
		/// PopModalAsync removes the top page of the modal stack, which is this page only when it
		/// was pushed modally.
		/// </summary>
		async void ButtonClicked (object sender, EventArgs args)
		{
			await Navigation.PopModalAsync ();
		}
	}
}
