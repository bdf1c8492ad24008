/*
 * Builds a modal help page that explains the three G/T values with a heading and a small
 * description each, then closes on Ok. As in the other tooltip pages, the constructor fills a
 * single-column grid, puts it in an AbsoluteLayout inside a ScrollView, and the button handler
 * pops the modal stack.
 */
using System;

using Xamarin.Forms;

namespace CyneVex.Tooltip
{
	public class gttippage : ContentPage
	{
		public gttippage()
		{
			Title = "Tooltips - G/T calculations";

			var button = new Button
			{
				Text = "Ok",
			};
			button.Clicked += ButtonClicked;

			Padding = new Thickness (8, 40, 0, 0);

			//get stuff

			var SNFl = new Label ();
			var SNF = new Label ();

			SNFl.Text = "System Noise Figure";
			SNF.Text = "Can be calculated in the System Noise figure section";
			SNF.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			var AGl = new Label ();
			var AG = new Label ();

			AGl.Text = "Antenna Gain";
			AG.Text = "The gain can be calculated from antenna size and efficiency in the Antenna Gain Calculations section";
			AG.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			var GTl = new Label ();
			var GT = new Label ();

			GTl.Text = "G/T";
			GT.Text = "G/T is a measure of the performance of your system";
			GT.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));
			

			var grid = new Grid
			{
				RowSpacing = 1,
				ColumnSpacing = 6,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// With these bounds the grid sits at the left edge, 33 units down, and takes the full
			// width and height of the AbsoluteLayout; only Y is absolute.
			AbsoluteLayout.SetLayoutFlags (grid, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
			AbsoluteLayout.SetLayoutBounds (grid, new Rectangle (0, 33, 1, 1));

			// Each value takes three rows, a heading, a description and a gap, so value k starts
			// at row 3k; the button follows at row 9 (k = 3).
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//0
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//1
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//2

			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//3
			// The description rows are 60 rather than 40 units to leave room for the longer
			// wrapped antenna gain text.
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (60)});//4
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//5

			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//6
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (60)});//7
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//8

			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//9

			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//10
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//11
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//12
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//13
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//14
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//15
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//16
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//17

			// Row 18 is sized Auto, to its content, instead of a fixed height.
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (1, GridUnitType.Auto)});

			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//19
			grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});

			

			//use stuff
			grid.Children.Add (SNFl, 0, 1, 0, 1);
			// The column and row bounds are exclusive at the right and bottom, so each label sits
			// in exactly one cell of column 0.
			grid.Children.Add (SNF, 0, 1, 1, 2);

			grid.Children.Add (AGl, 0, 1, 3, 4);
			grid.Children.Add (AG, 0, 1, 4, 5);

			grid.Children.Add (GTl, 0, 1, 6, 7);
			grid.Children.Add (GT, 0, 1, 7, 8);

			// Row 9 is 40 units tall, so the button gets that height.
			grid.Children.Add (button, 0, 1, 9, 10);

			var scroller = new ScrollView();

			var absoluteLayout = new AbsoluteLayout ();
			absoluteLayout.Children.Add (grid);

			scroller.Content = absoluteLayout;

			Content = scroller;
		}
		async void ButtonClicked (object sender, EventArgs args)
		{
			// This pops the top of the modal stack, so the page is meant to be opened with
			// PushModalAsync.
			await Navigation.PopModalAsync ();
		}
	}
}
