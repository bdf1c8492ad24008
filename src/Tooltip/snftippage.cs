/*
 * Builds a modal help page describing the nine inputs of the system noise figure calculation, from
 * antenna noise temperature to receiver noise figure. Each input is a caption label followed by a
 * smaller hint label in a one-column Grid, with an empty 20-unit row after every hint as spacing.
 * The Grid is placed in an AbsoluteLayout wrapped by a ScrollView so the long list can scroll. The
 * hint rows' fixed heights set how many lines each hint can show. The Ok button pops the modal
 * stack, so the page expects to be shown with PushModalAsync.
 */
using System;
using Xamarin.Forms;

namespace CyneVex.Tooltip
{
    public class snftippage : ContentPage
    {
        public snftippage()
        {
            Title = "Tooltips - System Noise Figure";
            var close = new Button { Text = "Ok" };
            close.Clicked += ButtonClicked;

            // The 8-unit left and 40-unit top padding wrap the ScrollView. The Grid is shifted a
            // further 33 units down inside the AbsoluteLayout.
            Padding = new Thickness(8, 40, 0, 0);

            var AT1 = new Label();
            var AT2 = new Label();
            AT1.Text = "Antenna Noise Temperature";
            AT2.Text = "Normally between 0 - 50.";
            // The platform's Small label size sets each hint apart from its default-size caption.
            // The same call is repeated for all nine hints.
            AT2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var FL1 = new Label();
            var FL2 = new Label();
            FL1.Text = "Feed loss";
            FL2.Text = "Normally between 0 - 0.5 dB.";
            FL2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var Nf1 = new Label();
            var Nf2 = new Label();
            Nf1.Text = "LNB Noise Figure";
            Nf2.Text = "Normally between 0.7 - 1.2 dB.";
            Nf2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var Gain1 = new Label();
            var Gain2 = new Label();
            Gain1.Text = "Gain LNB";
            // This is the longest hint, so its row is the only one given 60 units instead of 40.
            Gain2.Text = "Normally between 40db - 60db. To avoid intermodulation products use as low gain as possible without raising the system NF.";
            Gain2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var ln1 = new Label();
            var ln2 = new Label();
            ln1.Text = "Cable loss";
            ln2.Text = "Cable loss between LNB and the IF amplifier.";
            ln2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var na1 = new Label();
            var na2 = new Label();
            na1.Text = "IF amplifier noise figure";
            // The IF amplifier noise figure, IF amplifier gain and cable loss B hints share the
            // same text.
            na2.Text = "When not using an IF amplifier, apply 0 dB.";
            na2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var ga1 = new Label();
            var ga2 = new Label();
            ga1.Text = "IF amplifier Gain";
            ga2.Text = "When not using an IF amplifier, apply 0 dB.";
            ga2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var lb1 = new Label();
            var lb2 = new Label();
            lb1.Text = "Cable loss B";
            lb2.Text = "When not using an IF amplifier, apply 0 dB.";
            lb2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var rn1 = new Label();
            var rn2 = new Label();
            rn1.Text = "Receiver Noise Figure";
            rn2.Text = "See the specifications of your receiver.";
            rn2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            // The AbsoluteLayout is the ScrollView's content and the Grid's only child. It lets
            // the proportional bounds set below size the Grid.
            var mainLayout = new AbsoluteLayout();

            var xlayout = new Grid
            {
                RowSpacing = 1,
                ColumnSpacing = 6,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // XProportional with X = 0 keeps the Grid at the left edge, and SizeProportional makes
            // the 1d width and height fill the AbsoluteLayout. Y = 33 remains an absolute offset.
            AbsoluteLayout.SetLayoutFlags(xlayout, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(xlayout, new Rectangle(0, 33, 1d, 1d));

            // All 30 rows are declared here. For entry k (0 to 8), the caption goes in row 3k, the
            // hint in row 3k+1 and row 3k+2 stays empty. For example, Gain is k = 3: caption in
            // row 9 (20 units), hint in row 10 (60 units), gap in row 11.
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) }); // 0
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 4
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 7
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            // This 60-unit row holds the gain hint, giving it about three lines where the other
            // hints get 40 units.
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) }); // 10
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 13
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 16
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 19
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 22
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            // Row 25 holds the receiver hint and row 26 is the last gap before the button.
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 25
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            // Row 27 is Auto, so it takes the Ok button's own height instead of a fixed one.
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            // No child is placed in rows 28 and 29. They only add 40 units of empty height after
            // the button.
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) }); // 28
            xlayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) }); // 29

            // In Children.Add(view, left, right, top, bottom), right and bottom are exclusive, so
            // each label here occupies a single row of column 0.
            xlayout.Children.Add(AT1, 0, 1, 0, 1);
            xlayout.Children.Add(AT2, 0, 1, 1, 2);

            xlayout.Children.Add(FL1, 0, 1, 3, 4);
            xlayout.Children.Add(FL2, 0, 1, 4, 5);

            xlayout.Children.Add(Nf1, 0, 1, 6, 7);
            xlayout.Children.Add(Nf2, 0, 1, 7, 8);

            xlayout.Children.Add(Gain1, 0, 1, 9, 10);
            xlayout.Children.Add(Gain2, 0, 1, 10, 11);

            xlayout.Children.Add(ln1, 0, 1, 12, 13);
            xlayout.Children.Add(ln2, 0, 1, 13, 14);

            xlayout.Children.Add(na1, 0, 1, 15, 16);
            xlayout.Children.Add(na2, 0, 1, 16, 17);

            xlayout.Children.Add(ga1, 0, 1, 18, 19);
            xlayout.Children.Add(ga2, 0, 1, 19, 20);

            xlayout.Children.Add(lb1, 0, 1, 21, 22);
            xlayout.Children.Add(lb2, 0, 1, 22, 23);

            xlayout.Children.Add(rn1, 0, 1, 24, 25);
            xlayout.Children.Add(rn2, 0, 1, 25, 26);

            // The button takes row 27 alone, the Auto row, directly after the last gap row 26.
            xlayout.Children.Add(close, 0, 1, 27, 28);

            // The ScrollView lets the roughly 30 rows scroll on screens too short to show them at
            // once.
            var scroll = new ScrollView();
            mainLayout.Children.Add(xlayout);

            scroll.Content = mainLayout;
            Content = scroll;
        }

        /// <summary>
        /// The async void signature matches the Clicked event. Awaiting PopModalAsync closes the
        /// topmost modal page, which is this one when it was pushed modally.
        /// </summary>
        async void ButtonClicked(object sender, EventArgs args)
        {
            await Navigation.PopModalAsync();
        }
    }
}
