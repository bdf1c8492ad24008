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
			

			var calco = new Grid
			{
				RowSpacing = 1,
				ColumnSpacing = 6,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			AbsoluteLayout.SetLayoutFlags (calco, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
			AbsoluteLayout.SetLayoutBounds (calco, new Rectangle (0, 33, 1, 1));

			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//0
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//1
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//2

			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//3
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (60)});//4
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//5

			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//6
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (60)});//7
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//8

			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//9

			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//10
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//11
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//12
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//13
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//14
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//15
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//16
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//17

			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (1, GridUnitType.Auto)});

			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//19
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});

			

			//use stuff
			calco.Children.Add (SNFl, 0, 1, 0, 1);
			calco.Children.Add (SNF, 0, 1, 1, 2);

			calco.Children.Add (AGl, 0, 1, 3, 4);
			calco.Children.Add (AG, 0, 1, 4, 5);

			calco.Children.Add (GTl, 0, 1, 6, 7);
			calco.Children.Add (GT, 0, 1, 7, 8);

			calco.Children.Add (button, 0, 1, 9, 10);

			var scroller = new ScrollView();

			var abs2 = new AbsoluteLayout ();
			abs2.Children.Add (calco);

			scroller.Content = abs2;

			Content = scroller;
		}
		async void ButtonClicked (object sender, EventArgs args)
		{
			await Navigation.PopModalAsync ();
		}
	}
}
