/*
 * Computes G/T in dB/K from a system noise figure and an antenna gain typed into two entries. The
 * constructor seeds a shared GtCalc from app-wide values, lays out the form and wires the focus
 * and text handlers. Each accepted keystroke passes through a TextChanged handler, which validates
 * the text, stores the dB value times 10 in GtCalc, calls calculate and refreshes the result
 * label. Leaving an entry parses and clamps its value and appends " dB", with its TextChanged
 * handler detached meanwhile. Tapping the tip icon opens a modal help page.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CyneVex.Classes;
using CyneVex.Functions;
using CyneVex.Tooltip;
using Xamarin.Forms;

namespace CyneVex.Pages
{
    public class GtPage : ContentPage
    {
        Label snf = new Label();
        Label snfTitel = new Label();
        Label snfDb = new Label();
        Label ag = new Label();
        Label agTitel = new Label();
        Label gtTitel = new Label();
        Label dbk = new Label();
        Label gt = new Label();
        /// <summary>
        /// Shared calculator: both input paths write snf and ag as dB times 10, so 2.5 dB is stored
        /// as 25, then call calculate and read gt.
        /// </summary>
        GtCalc gtcalc = new GtCalc();
        Picker agpicker = new Picker();
        Picker snfpicker = new Picker();
        Stepper step1 = new Stepper();
        Stepper step2 = new Stepper();
        /// <summary>
        /// Focusing either entry clears it, so text being edited never carries the " dB" suffix
        /// that unfocus appends.
        /// </summary>
        DoneEntry snfentry = new DoneEntry();
        DoneEntry agentry = new DoneEntry();
        Image background = new Image();

        public GtPage()
        {
            Title = "G/T Calculations";
            string fontFamily = Device.OnPlatform<string>(null, "Droid Sans Mono", "Comic Sans MS");
            snfTitel.Text = "System Noise Figure";
            snfTitel.FontFamily = fontFamily;
            snfTitel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            snfTitel.TextColor = Color.Black;
            snf.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            snf.FontFamily = fontFamily;
            snf.TextColor = Color.Black;
            snfDb.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            snfDb.FontFamily = fontFamily;
            snfDb.Text = "dB";
            snfDb.TextColor = Color.Black;
            agTitel.Text = "Antenna Gain";
            agTitel.FontFamily = fontFamily;
            agTitel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            agTitel.HorizontalOptions = LayoutOptions.Start;
            agTitel.TextColor = Color.Black;
            gtTitel.Text = "G/T: ";
            gtTitel.FontFamily = fontFamily;
            gtTitel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            gtTitel.TextColor = Color.Black;
            gt.Text = gtcalc.gt.ToString("0.0");
            gt.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            gt.FontFamily = fontFamily;
            gt.TextColor = Color.Black;
            // Defaults are a 1 dB noise figure, stored as 10, and the gain from App.AGC, both
            // scaled by 10 to match what the handlers write.
            gtcalc.snf = 10;
            gtcalc.ag = App.AGC.antennagain * 10;
            snfentry.Text = "1 dB";
            snfentry.Placeholder = "   dB";
            agentry.Text = App.AGC.antennagain.ToString() + " dB";
            agentry.Placeholder = "   dB";
            // A zero global noise figure is treated as unset and keeps the 1 dB default.
            if (App.GlobalParameters.snf != 0)
            {
                gtcalc.snf = App.GlobalParameters.snf * 10;
                snfentry.Text = App.GlobalParameters.snf.ToString("0.00") + " dB";
            }
            // Calculating here gives the result label a value before any input, replacing the
            // earlier "0.0" text.
            gtcalc.calculate();
            gt.Text = "G/T:   " + gtcalc.gt.ToString("0.00") + " dB/K";
            gt.VerticalOptions = LayoutOptions.Center;

            var framegt = new Frame { HasShadow = false };
            framegt.BackgroundColor = Color.Transparent;
            framegt.Padding = new Thickness(0, 0, 0, 0);
            framegt.Content = gtTitel;
            framegt.WidthRequest = 100;

            var image = new Image
                          {
                              Source = ImageSource.FromFile("smwlogo.png"),
                              WidthRequest = 94,
                              HeightRequest = 25
                          };


            background.Aspect = Aspect.AspectFill;
            // Tablets get the portrait background; every other idiom gets the other image.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                background.Source = ImageSource.FromFile("backgroundportrait");
            }
            else
            {
                background.Source = ImageSource.FromFile("cynevexb");
            }


            var tipImage = new Image
                               {
                                   Source = ImageSource.FromFile("tipicon.png"),
                                   HeightRequest = 28,
                                   WidthRequest = 28,
                                   Margin = new Thickness(0, 0, 0, 0)
                               };



            var grid = new Grid { RowSpacing = 4, ColumnSpacing = 6 };

            // The frame holds the input grid on a translucent grey panel.
            var frame = new Frame
                            {
                                Content = grid,
                                BackgroundColor = new Color(192, 192, 192, 0.4),
                                HasShadow = false,
                                OutlineColor = Color.White,
                                Padding = new Thickness(4, 10, 4, 10)
                            };
            AbsoluteLayout.SetLayoutFlags(image, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(image, new Rectangle(6, 6, 128, 33));

            AbsoluteLayout.SetLayoutFlags(grid, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(grid, new Rectangle(0, 0, 0.945, AbsoluteLayout.AutoSize));

            // Centred horizontally (X 0.5 proportional) at y 44 below the logo, 94.5% of the page
            // width, with height fitted to content.
            AbsoluteLayout.SetLayoutFlags(frame, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(0.5, 44, 0.945, AbsoluteLayout.AutoSize));


            // The tip icon sits near the right edge at proportional X 0.95, level with the logo.
            AbsoluteLayout.SetLayoutFlags(tipImage, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(tipImage, new Rectangle(0.95, 9.5, 28, 28));

            // Fills the whole layout; it is added to the layout first so it draws behind
            // everything else.
            AbsoluteLayout.SetLayoutFlags(background, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(background, new Rectangle(0, 0, 1, 1));

            var absoluteLayout = new AbsoluteLayout();

            var labelDivider = new BoxView { Color = Color.White, HeightRequest = 1, Margin = new Thickness(0, 2, 0, 2) };
            var divider = new BoxView { Color = Color.White, HeightRequest = 2, Margin = new Thickness(0, 2, 0, 2) };

            // Rows are title, entry, 7-unit divider, title, entry, divider and a 36-unit result
            // row; columns are two fixed 110-unit columns and one star column.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7) });
            grid.RowDefinitions.Add(new RowDefinition { Height = 36 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            agpicker.TextColor = Color.Black;
            step1.HorizontalOptions = LayoutOptions.End;
            agpicker.VerticalOptions = LayoutOptions.Center;
            agpicker.HorizontalOptions = LayoutOptions.Center;
            agpicker.BackgroundColor = Color.Transparent;
            agpicker.TextColor = Color.Black;
            agpicker.SelectedIndex = 500 - 1;
            snfpicker.VerticalOptions = LayoutOptions.Center;
            snfpicker.HorizontalOptions = LayoutOptions.Center;
            snfpicker.BackgroundColor = Color.Transparent;
            snfpicker.TextColor = Color.Black;
            snfpicker.SelectedIndex = 10 - 1;
            // Children.Add(view, left, right, top, bottom) uses exclusive right and bottom edges,
            // so titles span two columns while entries take only the first.
            grid.Children.Add(snfTitel, 0, 2, 0, 1);
            grid.Children.Add(snfentry, 0, 1, 1, 2);
            grid.Children.Add(divider, 0, 4, 2, 3);
            grid.Children.Add(agTitel, 0, 2, 3, 4);
            grid.Children.Add(agentry, 0, 1, 4, 5);
            grid.Children.Add(labelDivider, 0, 4, 5, 6);


            gtTitel.FontSize = Device.GetNamedSize(NamedSize.Medium, (typeof(Label)));
            gt.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            grid.Children.Add(gt, 0, 2, 6, 7);



            absoluteLayout.Children.Add(background);
            absoluteLayout.Children.Add(image);
            absoluteLayout.Children.Add(tipImage);
            absoluteLayout.Children.Add(frame);

            // The ScrollView lets the layout scroll when it is taller than the screen.
            Content = new ScrollView { Content = absoluteLayout };


            //event handels
            snfentry.Focused += focusText;
            // Both entries share focusText; each has its own unfocus and text handlers because
            // they clamp to different ranges and write different GtCalc fields.
            snfentry.Unfocused += snfUnfocusText;
            snfentry.TextChanged += snfTextChange;

            agentry.Focused += focusText;
            agentry.Unfocused += agUnfocusText;
            agentry.TextChanged += agTextChange;





            var tapable1 = new TapGestureRecognizer();
            // The icon is dimmed for 200 ms as tap feedback; awaiting Task.Delay keeps the UI
            // thread free while it waits.
            tapable1.Tapped +=  async (s,e) =>
            {

                tipImage.Opacity = 0.5;
                await Task.Delay(200);
                tipImage.Opacity = 1;
                infoTap();
            };
            tipImage.GestureRecognizers.Add(tapable1);

           



        }
        /// <summary>
        /// Because this is async void, the tap handler cannot await it and returns before the help
        /// page appears.
        /// </summary>
        private async void infoTap()
        {
            var gtdescrpage = new gttippage();



            await Navigation.PushModalAsync(gtdescrpage);
        }


        /// <summary>
        /// Returns true only when the whole string is one or more digits, points or commas; an
        /// empty string fails, and null would throw from Regex.IsMatch.
        /// </summary>
        public static bool IsValid(string str)
        {

            return Validator.IsMatch(str);
        }

        /// <summary>
        /// Returns true when the text is not blank and begins with a digit. A non-digit first
        /// character also clears the sender's text, which raises TextChanged again with an empty
        /// value.
        /// </summary>
        private bool checkDigit(object sender, string s)
        {
            if (!string.IsNullOrWhiteSpace(s))
            {
                if (!char.IsDigit(s[0]))
                {
                    (sender as DoneEntry).Text = null;
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clearing raises TextChanged with an empty value, which sets that input to 0 and
        /// recalculates, so G/T uses 0 while the field is empty.
        /// </summary>
        private void focusText(object sender, FocusEventArgs e)
        {
            (sender as DoneEntry).Text = null;
        }

        /// <summary>
        /// Normalises the noise figure when the entry loses focus: it parses the text, rounds it
        /// and clamps values above 10, then writes the value back with " dB".
        /// </summary>
        private void snfUnfocusText(object sender, FocusEventArgs e)
        {
            var val = 0.0;
            // Detached because the writes below would otherwise be validated: text such as "2 dB"
            // fails IsValid and would be reverted.
            snfentry.TextChanged -= snfTextChange;
            var texten = snfentry.Text;
            if (texten != null && texten.Length > 5)
            {
                texten.Remove(texten.Length - 1);
            }
            // Null means the field was cleared on focus and left empty, so the value becomes 0.
            if (texten != null)
            {
                // Commas become points so "1,5" parses as 1.5 under the invariant culture;
                // AllowDecimalPoint accepts no sign, spaces or group separators.
                val = double.Parse(texten.Replace(',', '.'),
                                   NumberStyles.AllowDecimalPoint,
                                   CultureInfo.InvariantCulture);
            }
            var round = Math.Round(val, 3);
            snfentry.Text = round.ToString();

            // Above 10 the value is clamped to 10, stored as 100. In-range values leave GtCalc as
            // the last accepted keystroke set it.
            if (round > 10)
            {
                gtcalc.snf = 100;
                gtcalc.calculate();
                gt.Text = "G/T:   " + gtcalc.gt.ToString("0.00") + " dB/K";
                snfentry.Text = "10";
            }
            else if (round < 0)
            {
                gtcalc.snf = 0;
                gtcalc.calculate();
                gt.Text = "G/T:   " + gtcalc.gt.ToString("0.00") + " dB/K";
            }

            snfentry.Text += " dB";
            // Reattached only after every programmatic write to the entry is done.
            snfentry.TextChanged += snfTextChange;
        }

        /// <summary>
        /// Runs on every edit of the noise figure. It accepts a digit-led number with one decimal
        /// separator and at most two decimals, otherwise it reverts to the previous text without
        /// recalculating.
        /// </summary>
        private void snfTextChange(object sender, TextChangedEventArgs e)
        {
            var snformat = 0.0;
            var s = e.NewTextValue;
            var ent = sender as DoneEntry;

            if (!string.IsNullOrWhiteSpace(s) && (checkDigit(sender, s)))
            {
                var deci = 0;
                // Split counts separators: "1,5" splits into two parts, so comma is 1.
                var comma = s.Split(new[] { ',' }).Length - 1;
                var point = s.Split(new[] { '.' }).Length - 1;
                var minus = ent.Text.Split(new[] { '-' }).Length - 1;

                var sum = comma + point;

                // deci is the count of characters after the separator; "3.14" gives 2.
                if (sum > 0)
                {
                    if (point > 0)
                        deci = s.Split(new[] { '.' })[1].Length;
                    else if (comma > 0)
                        deci = s.Split(new[] { ',' })[1].Length;
                }
                // Example: typing "12.345" gives deci 3, so it is rejected and the text reverts to
                // "12.34". The revert raises TextChanged again for the old value.
                if (IsValid(e.NewTextValue) && (sum < 2) && (minus < 2) && checkDigit(sender, ent.Text) && deci < 3)
                {
                    ent.Text = e.NewTextValue;
                    snformat = double.Parse(s.Replace(',', '.'),
                                            NumberStyles.AllowDecimalPoint,
                                            CultureInfo.InvariantCulture);
                }
                else
                    { ent.Text = e.OldTextValue; return; }
            }
            else
                snformat = 0.0;

            // Example: "1.25" gives snformat 1.25, stored as 12.5.
            gtcalc.snf = snformat * 10;
            gtcalc.calculate();
            gt.Text = "G/T:   " + gtcalc.gt.ToString("0.00") + " dB/K";
        }

        /// <summary>
        /// Handles the antenna gain the same way as the noise figure, but clamps to the range 1 to
        /// 80 dB and writes the clamped text in both directions.
        /// </summary>
        private void agUnfocusText(object sender, FocusEventArgs e)
        {
            var val = 0.0;
            agentry.TextChanged -= agTextChange;
            var texten = agentry.Text;
            if (texten != null && texten.Length > 5)
            {
                texten.Remove(texten.Length - 1);
            }
            if (texten != null)
            {
                val = double.Parse(texten.Replace(',', '.'),
                                   NumberStyles.AllowDecimalPoint,
                                   CultureInfo.InvariantCulture);
            }
            var round = Math.Round(val, 3);
            agentry.Text = round.ToString();

            if (round > 80)
            {
                // 80 dB is stored as 800, following the times-10 scaling.
                gtcalc.ag = 800;
                gtcalc.calculate();
                gt.Text = "G/T:   " + gtcalc.gt.ToString("0.00") + " dB/K";
                agentry.Text = "80";
            }
            else if (round < 1)
            {
                // Anything below 1, including an empty field read as 0, becomes 1 dB, stored as
                // 10.
                gtcalc.ag = 10;
                gtcalc.calculate();
                gt.Text = "G/T:   " + gtcalc.gt.ToString("0.00") + " dB/K";
                agentry.Text = "1";
            }

            agentry.Text += " dB";
            agentry.TextChanged += agTextChange;
        }

        /// <summary>
        /// Applies the noise-figure validation rules to the gain entry and writes the result to
        /// gtcalc.ag.
        /// </summary>
        private void agTextChange(object sender, TextChangedEventArgs e)
        {
            var asformat = 0.0;
            var s = e.NewTextValue;
            var ent = sender as DoneEntry;

            if (!string.IsNullOrWhiteSpace(s) && (checkDigit(sender, s)))
            {
                var deci = 0;
                var comma = s.Split(new[] { ',' }).Length - 1;
                var point = s.Split(new[] { '.' }).Length - 1;
                var minus = ent.Text.Split(new[] { '-' }).Length - 1;

                var sum = comma + point;

                if (sum > 0)
                {
                    if (point > 0)
                        deci = s.Split(new[] { '.' })[1].Length;
                    else if (comma > 0)
                        deci = s.Split(new[] { ',' })[1].Length;
                }
                if (IsValid(e.NewTextValue) && (sum < 2) && (minus < 2) && checkDigit(sender, ent.Text) && deci < 3)
                {
                    ent.Text = e.NewTextValue;
                    asformat = double.Parse(s.Replace(',', '.'),
                                            NumberStyles.AllowDecimalPoint,
                                            CultureInfo.InvariantCulture);
                }
                else
                    { ent.Text = e.OldTextValue; return; }
            }
            else
                asformat = 0.0;

            // Example: "23.5" is stored as 235 before recalculating.
            gtcalc.ag = asformat * 10;
            gtcalc.calculate();
            gt.Text = "G/T:   " + gtcalc.gt.ToString("0.00") + " dB/K";
        }

        /// <summary>
        /// Static and readonly, so one compiled pattern is shared by every page instance and every
        /// keystroke check.
        /// </summary>
        private static readonly Regex Validator = new Regex(@"^([0-9.,])+$");
    }
}
