/*
 * Builds a scrollable help page listing eight calculation inputs, each as a title with a short
 * hint below it, and an Ok button that closes the page. The constructor does all the work: it
 * creates title and hint label pairs, places them in a one-column grid of fixed-height rows, puts
 * the grid in an AbsoluteLayout offset from the top, and wraps that in a ScrollView as the page
 * content. ButtonClicked pops the modal stack, so the page is meant to be opened with
 * PushModalAsync.
 */
using System;
using System.Linq;

using Xamarin.Forms;


namespace CyneVex.Tooltip
{
    //About C/N tooltip
    public class cnttippage : ContentPage
    {
        /// <summary>
        /// The whole view tree is built once here and never rebuilt, so changing a hint means
        /// editing its Text and keeping its grid row in step with the row heights set below.
        /// </summary>
        public cnttippage()
        {
            this.Title = "Tooltips - C/N";

            Button okbutton = new Button
            {
                Text = "Ok"
            };

            okbutton.Clicked += ButtonClicked;

            // Page padding of 8 on the left and 40 on top sits outside the scroll view, so the
            // content scrolls inside that inset.
            this.Padding = new Thickness(8, 40, 0, 0);

            // Each note is a pair: a title label at the default size and a hint label at the
            // platform's Small named size, placed in consecutive grid rows further down.
            Label eirplbl = new Label();
            Label eirplbl2 = new Label();

            eirplbl.Text = "EIRP";
            eirplbl2.Text = "Get the EIRP from the footprint of the satellite.";
            eirplbl2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            Label ddlbl = new Label();
            Label ddlbl2 = new Label();

            ddlbl.Text = "Dish Diameter";
            ddlbl2.Text = "Apply minor diameter when using an offset dish.";
            ddlbl2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            Label aelbl = new Label();
            Label aelbl2 = new Label();

            aelbl.Text = "Antenna Efficiency";
            aelbl2.Text = "If you only know the gain, you can calculate the efficiency in the Antenna Gain Calculations section.";
            aelbl2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            Label antnttlbl = new Label();
            Label antnttlbl2 = new Label();

            antnttlbl.Text = "Antenna Noise Temp.";
            antnttlbl2.Text = "See the specifications of your antenna. Normally between 0 - 50 K.";
            antnttlbl2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            Label snflbl = new Label();
            Label snflbl2 = new Label();

            snflbl.Text = "System Noise Figure";
            snflbl2.Text = "Use System Noise Figure section to calculate correct value.";
            snflbl2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            Label bwlbl = new Label();
            Label bwlbl2 = new Label();

            bwlbl.Text = "Bandwith";
            bwlbl2.Text = "Bandwith of the receiver.";
            bwlbl2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            Label distancelbl = new Label();
            Label distancelbl2 = new Label();

            distancelbl.Text = "Distance to satellite";
            distancelbl2.Text = "Calculated in the Antenna Alignment section(Default value 39560 km).";
            distancelbl2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            Label rainlbl = new Label();
            Label rainlbl2 = new Label();

            rainlbl.Text = "Rain";
            rainlbl2.Text = "Calculations applies to the Ku-band.";
            rainlbl2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            // No column definitions are added, so the grid keeps its single default column, which
            // is why every child uses the column span 0 to 1.
            Grid innergrid = new Grid
            {
                RowSpacing = 1,
                ColumnSpacing =  6,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // X, width and height are proportional but Y is not, so the grid starts at the left
            // edge, 33 units down, and takes the layout's full width and height.
            AbsoluteLayout.SetLayoutFlags(innergrid, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
            AbsoluteLayout.SetLayoutBounds(innergrid, new Rectangle(0f, 33, 1f, 1f));

            // Thirty rows, indices 0 to 29; each note uses a title row, a hint row and a blank
            // 20-unit spacer, so the notes start at rows 0, 3, 6 and so on up to 21.
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            // Row 7 holds the efficiency hint, the longest text, so it gets 60 units to wrap; rows
            // 10, 13 and 19 are also 60 for the antenna temperature, noise figure and distance
            // hints.
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            // Row 23 is a 40-unit gap between the rain hint and the button.
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            innergrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            var absoluteLayout = new AbsoluteLayout();

            // This Children.Add overload takes left, right, top and bottom with exclusive end
            // indices, so 0, 1, 0, 1 means one cell at column 0, row 0.
            innergrid.Children.Add(eirplbl, 0, 1, 0, 1);
            innergrid.Children.Add(eirplbl2, 0, 1, 1, 2);

            innergrid.Children.Add(ddlbl, 0, 1, 3, 4);
            innergrid.Children.Add(ddlbl2, 0, 1, 4, 5);

            innergrid.Children.Add(aelbl, 0, 1, 6, 7);
            innergrid.Children.Add(aelbl2, 0, 1, 7, 8);

            innergrid.Children.Add(antnttlbl, 0, 1, 9, 10);
            innergrid.Children.Add(antnttlbl2, 0, 1, 10, 11);

            innergrid.Children.Add(snflbl, 0, 1, 12, 13);
            innergrid.Children.Add(snflbl2, 0, 1, 13, 14);

            innergrid.Children.Add(bwlbl, 0, 1, 15, 16);
            innergrid.Children.Add(bwlbl2, 0, 1, 16, 17);

            innergrid.Children.Add(distancelbl, 0, 1, 18, 19);
            innergrid.Children.Add(distancelbl2, 0, 1, 19, 20);

            innergrid.Children.Add(rainlbl, 0, 1, 21, 22);
            innergrid.Children.Add(rainlbl2, 0, 1, 22, 23);

            // The button spans rows 24 and 25 (bottom index 26 is exclusive), giving it 20 + 20 =
            // 40 units of height.
            innergrid.Children.Add(okbutton, 0, 1, 24, 26);

            var scrollViewlayout = new ScrollView();

            // The grid sits in an AbsoluteLayout so its layout bounds apply, and the ScrollView
            // around it lets the notes scroll when they exceed the screen height.
            absoluteLayout.Children.Add(innergrid);
            scrollViewlayout.Content = absoluteLayout;

            Content = scrollViewlayout;
        }

        /// <summary>
        /// PopModalAsync removes the top page of the modal stack, which is this page when it was
        /// pushed modally, and returns to the page beneath.
        /// </summary>
        async void ButtonClicked(object sender, EventArgs args)
        {
            await Navigation.PopModalAsync();
        }
    }
}
