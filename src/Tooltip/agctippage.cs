/*
 * Builds a modal help page that explains the four inputs of the antenna gain calculation. Each
 * input gets a caption label and a smaller hint label, stacked in a one-column Grid that sits
 * inside an AbsoluteLayout inside a ScrollView. The Grid's fixed row heights decide how much
 * vertical room each hint gets. The Ok button's handler pops the modal stack, so the page is meant
 * to be shown with PushModalAsync.
 */
using System;
using Xamarin.Forms;

namespace CyneVex.Tooltip
{
    public class agctippage : ContentPage
    {
        public agctippage()
        {
            Title = "Tooltips - Antenna Gain Calculations";
            // The 8-unit left and 40-unit top padding are applied around the ScrollView. The
            // Grid's own 33-unit Y offset adds to that, so the first caption starts about 73 units
            // below the page top.
            Padding = new Thickness(8, 40, 0, 0);
            var close = new Button { Text = "Ok" };
            close.Clicked += ButtonClicked;

            var DishD1 = new Label();
            var DishD2 = new Label();
            DishD1.Text = "Dish Diameter";
            DishD2.Text = "Apply minor diameter when using an offset dish";
            // The platform's Small label size makes the hint visibly smaller than its caption,
            // which keeps the default size.
            DishD2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var efficiency1 = new Label();
            var efficiency2 = new Label();
            efficiency1.Text = "Efficiency";
            efficiency2.Text = "Normally 40 to 70 %";
            efficiency2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            var frequency1 = new Label();
            var frequency2 = new Label();
            frequency1.Text = "Frequency";
            frequency2.Text = "The gain of the antenna depends on the frequency";
            frequency2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));


            var gain1 = new Label();
            var gain2 = new Label();
            gain1.Text = "Antenna Gain";
            gain2.Text = "If you know the gain but not the efficiency, vary the efficiency until you get the correct gain";
            gain2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));


            // RowSpacing of 1 keeps caption and hint nearly touching. Gaps between entries come
            // from empty 20-unit rows, not from spacing.
            var layout = new Grid
            {
                RowSpacing = 1,
                ColumnSpacing = 6,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // XProportional with X = 0 pins the Grid to the left edge. SizeProportional makes
            // width and height 1 mean the full size of the AbsoluteLayout, while Y stays an
            // absolute offset.
            AbsoluteLayout.SetLayoutFlags(layout, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(layout, new Rectangle(0, 33, 1d, 1d));

            // All 18 rows are declared here. Placement below uses row 0 for the first caption,
            // then rows 3, 6 and 9 for the other captions. Hints go in the rows just after each
            // caption, and the row after each hint stays empty as a 20-unit gap.
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 0
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 4
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 7
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 10
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) }); // 13
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            // An Auto row sizes to its content. Nothing is placed in it or in the two 20-unit rows
            // after it, so they only add trailing height.
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });


            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) }); //16
            layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            // Children.Add(view, left, right, top, bottom) treats right and bottom as exclusive.
            // So 0,1,0,1 is column 0, row 0 only.
            layout.Children.Add(DishD1, 0, 1, 0, 1);
            layout.Children.Add(DishD2, 0, 1, 1, 2);

            layout.Children.Add(efficiency1, 0, 1, 3, 4);
            layout.Children.Add(efficiency2, 0, 1, 4, 5);

            layout.Children.Add(frequency1, 0, 1, 6, 7);
            layout.Children.Add(frequency2, 0, 1, 7, 8);

            layout.Children.Add(gain1, 0, 1, 9, 10);
            layout.Children.Add(gain2, 0, 1, 10, 11);


            // Rows 12 to 14 exclusive give the button rows 12 and 13, which are 20 + 40 = 60 units
            // tall, directly after the empty gap row 11.
            layout.Children.Add(close, 0, 1, 12, 14);

            // The ScrollView lets the fixed-height rows scroll when the screen is shorter than the
            // content.
            var scroll = new ScrollView();
            var md = new AbsoluteLayout();
            md.Children.Add(layout);

            scroll.Content = md;
            Content = scroll;
        }

        /// <summary>
        /// The async void signature is needed to match the Clicked event. Awaiting PopModalAsync
        /// removes the top modal page, which is this one when it was pushed modally.
        /// </summary>
        async void ButtonClicked(object sender, EventArgs args)
        {
            await Navigation.PopModalAsync();
        }
    }
}
