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

			Padding = new Thickness (8, 40, 0, 0);

			//stuff
			var bilato = new Label ();
			var bttlato = new Label ();

			var bilono = new Label ();
			var bttlono = new Label ();

			var bilasat = new Label ();
			var bttlasat = new Label ();

			var biazim = new Label ();
			var bttazim = new Label ();

			var bilapol = new Label ();
			var bttlapol = new Label ();

			var bilae = new Label ();
			var bttlae = new Label ();

			var bilad = new Label ();
			var bttlad = new Label ();


			//set props
			//lat
			bilato.Text = "Latitude";
			bttlato.Text = "Latitude of dish location.";
			bttlato.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//long
			bilono.Text = "Longitude";
			bttlono.Text = "Longitude of dish location.";
			bttlono.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//satpos
			bilasat.Text = "Satellite position";
			bttlasat.Text = "Satellite position.";
			bttlasat.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//azim
			biazim.Text = "Azimuth angle";
			bttazim.Text = "How to align the dish by the compass.";
			bttazim.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//polangle
			bilapol.Text = "Polarization angle";
			bttlapol.LineBreakMode = LineBreakMode.WordWrap;
			bttlapol.Text = "Note that ASTRA satellites differ from standard polarization.";
			bttlapol.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//norm elev angle
			bilae.Text = "Elevation angle";
			bttlae.Text = "Angle of inclination.";
			bttlae.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));

			//dist to sat
			bilad.Text = "Distance to satellite";
			bttlad.Text = "Needed for C/N calculation.";
			bttlad.FontSize = Device.GetNamedSize (NamedSize.Small, typeof(Label));
			
			var calco = new Grid
			{
				RowSpacing = 1,
				ColumnSpacing = 6,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.EndAndExpand
			};
			AbsoluteLayout.SetLayoutFlags (calco, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
			AbsoluteLayout.SetLayoutBounds (calco, new Rectangle (0, 33, 1, 1));

			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//0
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//1
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//2
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//3
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//4
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//5
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//6
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//7
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//8
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//9
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//10
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//11
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//12
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//13
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//14
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//15
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//16
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//17
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//18
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//19
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//20
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//21
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//22
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//23
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//24
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (40)});//25
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//26

			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (1, GridUnitType.Auto)});
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});//28
			calco.RowDefinitions.Add(new RowDefinition {Height = new GridLength (20)});

			//								--------ROW--------	
			//								--------STUFF--------	
			//										 0						
			calco.Children.Add (bilato,		0,1,	0,1		);	//0
			calco.Children.Add (bttlato,	0,1,	1,2		);	//1
			calco.Children.Add (bilono,		0,1,	3,4		);	//2
			calco.Children.Add (bttlono,	0,1,	4,5		);	//3
			calco.Children.Add (bilasat,	0,1,	6,7		);	//4
			calco.Children.Add (bttlasat,	0,1,	7,8		);	//5
			calco.Children.Add (biazim,		0,1,	9,10	);	//6
			calco.Children.Add (bttazim,	0,1,	10,11	);	//7
			calco.Children.Add (bilapol,	0,1,	12,13 	);	//8
			calco.Children.Add (bttlapol,	0,1,	13,14 	);	//9
			calco.Children.Add (bilae,		0,1,	15,16	);	//10
			calco.Children.Add (bttlae,		0,1,	16,17	);	//11
			calco.Children.Add (bilad,		0,1,	18,19	);	//12
			calco.Children.Add (bttlad,		0,1,	19,20	);	//13
			calco.Children.Add (button,		0,1,	21,23	);	//14


			var scroller = new ScrollView();

			var abs2 = new AbsoluteLayout();

			abs2.Children.Add(calco);

			scroller.Content = abs2;

			Content = scroller;
		}
		async void ButtonClicked (object sender, EventArgs args)
		{
			await Navigation.PopModalAsync ();
		}
	}
}
