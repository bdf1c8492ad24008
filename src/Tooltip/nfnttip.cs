/*
 * Builds a modal help page for noise figure and noise temperature: two heading and description
 * pairs in a single-column grid, wrapped in an AbsoluteLayout inside a ScrollView, with an Ok
 * button that pops the modal stack.
 */
using System;

using Xamarin.Forms;

namespace CyneVex.Tooltip
{
	public class nfnttippage : ContentPage
	{
		public nfnttippage()
		{
			Title = "Tooltips - NF to Noise temperature";

			var button = new Button
			{
				Text = "Ok",
			};
			button.Clicked += ButtonClicked;

			Padding = new Thickness (8, 40, 0, 0);

			//get stuff
			//NF
			var ctrl1 = new Label ();
			var ctrls1 = new Label ();

			//NT
			var ctrl = new Label ();
			var ctrls = new Label ();

			ctrl1.Text = "Noise figure";
			ctrls1.Text = "The noise can be described in noise figure or noise temperature";
			ctrls1.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			ctrl.Text = "Noise Temperature";
			// This description has the same text as the noise figure one above.
			ctrls.Text = "The noise can be described in noise figure or noise temperature";
			ctrls.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			
			var table = new Grid
			{
				RowSpacing = 1,
				ColumnSpacing = 6,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			AbsoluteLayout.SetLayoutFlags (table, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
			AbsoluteLayout.SetLayoutBounds (table, new Rectangle (0, 33, 1, 1));

			// Rows repeat heading (20), description (40) and gap (20), so the second pair starts
			// at row 3.
			table.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});
			table.RowDefinitions.Add (new RowDefinition { Height = new GridLength (40) });
			table.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//2

			table.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});
			table.RowDefinitions.Add (new RowDefinition { Height = new GridLength (40) });
			table.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//5

			// Row 6 is sized Auto and holds the button, so the button row takes the button's own
			// height.
			table.RowDefinitions.Add(new RowDefinition {Height = new GridLength (1, GridUnitType.Auto)});
			table.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//7
			table.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});

			//use stuff
			//NF
			table.Children.Add (ctrl1, 0, 1, 0, 1);
			table.Children.Add (ctrls1, 0, 1, 1, 2);

			//NT
			table.Children.Add (ctrl, 0, 1, 3, 4);
			table.Children.Add (ctrls, 0, 1, 4, 5);

			table.Children.Add (button, 0, 1, 6, 7);

			var scroller = new ScrollView();

			var absoluteLayout = new AbsoluteLayout();

			absoluteLayout.Children.Add(table);

			scroller.Content = absoluteLayout;

			Content = scroller;
		}
		async void ButtonClicked (object sender, EventArgs args)
		{
			// This closes the page only when it was pushed with PushModalAsync.
			await Navigation.PopModalAsync ();
		}
	}
}
