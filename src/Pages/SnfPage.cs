/*
 * Builds a page where nine receive-chain parameters are typed into entries and a system noise
 * figure is shown beneath them, recomputed after every accepted keystroke. The constructor seeds
 * the SnfCalc instance and the entry texts from App.SNF, lays out the grid, then attaches handlers
 * and runs a first calculation. Each entry has three handlers: focusing clears it, TextChanged
 * validates the typed text and writes the number to both snfcalc and App.SNF before recalculating,
 * and Unfocused clamps the value to that field's range and appends its unit. Handlers are detached
 * whenever code writes unit-suffixed text, because validation would reject that text.
 */
using System;
using Xamarin.Forms;
using CyneVex.Functions;
using CyneVex.Classes;
using CyneVex.Tooltip;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Threading.Tasks;

namespace CyneVex.Pages
{
    /// <summary>
    /// A content page that keeps two copies of every input in step: the local calculator, which
    /// produces the displayed result, and App.SNF, from which the constructor restores the values
    /// the next time a page is built.
    /// </summary>
    class SnfPage : ContentPage
    {
        /// <summary>
        /// Holds the nine inputs and the computed systemnoisefigure. Every handler that changes an
        /// input assigns the field here and then calls calculate, so the result label always
        /// reflects the latest accepted value.
        /// </summary>
        SnfCalc snfcalc = new SnfCalc();

        //labels
        CLabel antennanoisetemp = new CLabel()
        {
            Text = "Antenna Noise Temp"
        };
        CLabel antennanoisetemptext = new CLabel();
        /// <summary>
        /// Each parameter uses a caption label followed by a DoneEntry. The entry's Text is either
        /// raw digits while it has focus or a number plus unit suffix after it loses focus.
        /// </summary>
        DoneEntry antnoientry = new DoneEntry();
        CLabel feedlosses = new CLabel()
        {
            Text = "Feed losses"
        };
        CLabel feedlossestext = new CLabel();
        DoneEntry feedlossentry = new DoneEntry();
        CLabel lnbnoise = new CLabel()
        {
            Text = "LNB Noise figure"
        };
        CLabel lnbnoisetext = new CLabel();
        DoneEntry lnbnoisentry = new DoneEntry();
        CLabel lnbgain = new CLabel()
        {
            Text = "Gain LNB"
        };
        CLabel lnbgaintext = new CLabel();
        DoneEntry lnbgainentry = new DoneEntry();
        CLabel cableloss = new CLabel()
        {
            Text = "Cable loss"
        };
        CLabel cablelosstext = new CLabel();
        DoneEntry cablelossentry = new DoneEntry();
        CLabel ifampnosefig = new CLabel()
        {
            Text = "IF Amplifier Noise fig"
        };
        CLabel ifampnoisefigtext = new CLabel();
        DoneEntry ifampnoiseentry = new DoneEntry();
        CLabel ifampgain = new CLabel()
        {
            Text = "IF Amplifier Gain"
        };
        CLabel ifampgaintext = new CLabel();
        DoneEntry ifampgainentry = new DoneEntry();
        /// <summary>
        /// A second cable-loss caption with the same wording as the first; it belongs to
        /// cablelossentryB, which feeds snfcalc.cablelossB rather than snfcalc.cableloss.
        /// </summary>
        CLabel cablelossB = new CLabel()
        {
            Text = "Cable loss"
        };
        CLabel cablelossBtext = new CLabel();
        DoneEntry cablelossentryB = new DoneEntry();
        CLabel recnoisefig = new CLabel()
        {
            Text = "Receiver Noise Figure"
        };
        CLabel recnoisefigtext = new CLabel();
        DoneEntry recnoiseentry = new DoneEntry();
        /// <summary>
        /// Caption that is overwritten with the full result string, for example "System Noise
        /// Figure: 3.27 dB", after every recalculation.
        /// </summary>
        CLabel snf = new CLabel()
        {
            Text = "System Noise Figure:"
        };
        CLabel snftext = new CLabel();

        //image
        Image background = new Image();
        /// <summary>
        /// Reset button; resetButton restores a fixed set of default values, placed in the grid
        /// next to the last input row.
        /// </summary>
        Button clear = new Button();

        //rgx object
        static readonly Regex Validator = new Regex(@"^([0-9.,])+$");

        //constructer
        public SnfPage()
        {
            // Order matters here: the model and entry texts are seeded first, then the layout is
            // built, and only after that are handlers attached and the first calculation run.
            Title = "System Noise Figure";
            
            // The calculator is filled from App.SNF before any calculation, so the result shown on
            // open matches the values entered last time.
            snfcalc.antennanoisetemp = App.SNF.antennanoisetemp;
            snfcalc.feedlosses = App.SNF.feedlosses;
            snfcalc.LNBnoisefigure = App.SNF.lnbnoisefigure;
            snfcalc.LNBgain = App.SNF.gainlnb;
            snfcalc.cableloss = App.SNF.cableloss;
            snfcalc.IFampnoisefigure = App.SNF.ifamplifiernoisefig;
            snfcalc.IFampgain = App.SNF.ifamplifiergain;
            snfcalc.cablelossB = App.SNF.cablelossB;
            snfcalc.recnoisefig = App.SNF.recievernoisefigure;
            

            // Entries get their stored value plus unit before addHandlers runs. If TextChanged
            // were attached already, "0 K" would fail the regex and be reverted instead of shown.
            antnoientry.Text = App.SNF.antennanoisetemp.ToString() + " K";
            antnoientry.Placeholder = "   K";
            feedlossentry.Text = App.SNF.feedlosses.ToString() + " dB";
            feedlossentry.Placeholder = "  dB";
            lnbnoisentry.Text = App.SNF.lnbnoisefigure.ToString() + " dB";
            lnbnoisentry.Placeholder = "  dB";
            lnbgainentry.Text = App.SNF.gainlnb.ToString() + " dB";
            lnbgainentry.Placeholder = "  dB";
            cablelossentry.Text = App.SNF.cableloss.ToString() + " dB";
            cablelossentry.Placeholder = "  dB";
            ifampgainentry.Text = App.SNF.ifamplifiergain.ToString() + " dB";
            ifampgainentry.Placeholder = "  dB";
            ifampnoiseentry.Text = App.SNF.ifamplifiernoisefig.ToString() + " dB";
            ifampnoiseentry.Placeholder = "  dB";
            cablelossentryB.Text = App.SNF.cablelossB.ToString() + " dB";
            cablelossentryB.Placeholder = "  dB";
            recnoiseentry.Text = App.SNF.recievernoisefigure.ToString() + " dB";
            recnoiseentry.Placeholder = "  dB";
            // The result label uses the platform's medium named size and is centred vertically in
            // its 40-unit row.
            snf.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            snf.VerticalOptions = LayoutOptions.Center;
            background.Aspect = Aspect.AspectFill;
            // Tablets always get the portrait background image, whatever the orientation. Other
            // devices get a different image file.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                background.Source = ImageSource.FromFile("backgroundportrait");
            }
            else
            {
                background.Source = ImageSource.FromFile("cynevexb");
            }

            // Logo and tip icon are sized here. Their positions inside the absolute layout are set
            // by the layout bounds below.
            Image image = new Image() { Source = ImageSource.FromFile("smwlogo.png"), WidthRequest = 128, HeightRequest = 33 };
            Image tip = new Image() { Source = ImageSource.FromFile("tipicon.png"), HeightRequest = 28, WidthRequest = 28 };

            Grid grid = new Grid()
            {
                RowSpacing = 1,
                ColumnSpacing = 6
            };

            // The input grid sits inside a semi-transparent grey frame with a white outline. The
            // 0.6 alpha lets the background image show through.
            Frame gridFrame = new Frame
            {
                Content = grid,
                BackgroundColor = Color.FromRgba(192, 192, 192, 0.6),
                HasShadow = false,
                OutlineColor = Color.White,
                Padding = new Thickness(4, 4, 4, 4)
            };

            // The frame is centred horizontally (proportional X of 0.5) and given 94.5% of the
            // layout width. Its Y of 44 is absolute, leaving room for the 33-high logo placed at
            // 6.
            AbsoluteLayout.SetLayoutFlags(gridFrame, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(gridFrame, new Rectangle(0.5f, 44.0, 0.945, AbsoluteLayout.AutoSize));

            AbsoluteLayout.SetLayoutFlags(grid, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(grid, new Rectangle(0f, 0f, 0.945, AbsoluteLayout.AutoSize));
            // With XProportional and SizeProportional flags, the bounds (0, 0, 1, 1) make the
            // background cover the whole absolute layout.
            AbsoluteLayout.SetLayoutFlags(background, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(background, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(image, AbsoluteLayoutFlags.None);
            // The logo uses absolute flags: it sits 6 units from the top-left corner at its full
            // 128 by 33 size.
            AbsoluteLayout.SetLayoutBounds(image, new Rectangle(6, 6, 128, 33));
            AbsoluteLayout.SetLayoutFlags(tip, AbsoluteLayoutFlags.XProportional);
            // Only X is proportional, so the tip icon sits at 95% of the width with a fixed top of
            // 9.5, which roughly centres it on the logo's row.
            AbsoluteLayout.SetLayoutBounds(tip, new Rectangle(0.95, 9.5, 28, 28));

            AbsoluteLayout absLayout = new AbsoluteLayout();
            // One-unit white line between the inputs and the result. Its top and bottom margins of
            // 2 give 5 units in all, which fits the 7-unit row reserved for it.
            BoxView separtor = new BoxView { Color = Color.White, HeightRequest = 1, Margin = new Thickness(0, 2, 0, 2) };

            //Defining either Column Widths or Column Definitions:
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Absolute) });
            // Rows alternate between a 20-unit caption row and a 40-unit entry row. Rows 0 to 9
            // thus hold five caption/entry pairs per column.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40 , GridUnitType.Absolute) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Absolute) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40, GridUnitType.Absolute) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Absolute) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40, GridUnitType.Absolute) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Absolute) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40, GridUnitType.Absolute) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Absolute) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40, GridUnitType.Absolute) });
            // Row 10 is the thin separator row and row 11 holds the result label across all four
            // columns.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Absolute) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40, GridUnitType.Absolute) });



            // Two column pairs, each a fixed 120-unit column followed by a star column. Each
            // caption and entry spans one pair, so the page shows two inputs side by side.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120, GridUnitType.Absolute) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120, GridUnitType.Absolute) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });



            // Children are drawn in the order added, so the background goes first to stay behind
            // the logo, the tip icon and the input frame.
            absLayout.Children.Add(background);
            absLayout.Children.Add(image);
            absLayout.Children.Add(tip);
            absLayout.Children.Add(gridFrame);






            // Grid.Children.Add takes left, right, top and bottom with exclusive ends. (0, 2, 0,
            // 1) therefore means columns 0 and 1 of row 0. Captions align to the bottom of their
            // row so they sit just above their entry.
            grid.Children.Add(antennanoisetemp, 0, 2, 0, 1);
            antennanoisetemp.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(antnoientry, 0, 2, 1, 2);

            // Right-hand pair (columns 2 and 3): feed losses on rows 0 and 1, with LNB gain, IF
            // amplifier noise and the second cable loss below it.
            grid.Children.Add(feedlosses, 2, 4, 0, 1);
            feedlosses.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(feedlossentry, 2, 4, 1, 2);

            

            grid.Children.Add(lnbnoise, 0, 2, 2, 3);
            lnbnoise.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(lnbnoisentry, 0, 2, 3, 4);

            grid.Children.Add(lnbgain, 2, 4, 2, 3);


            lnbgain.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(lnbgainentry, 2, 4, 3, 4);

            grid.Children.Add(cableloss, 0, 2, 4, 5);
            cableloss.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(cablelossentry, 0, 2, 5, 6);

            grid.Children.Add(ifampnosefig, 2, 4, 4, 5);
            ifampnosefig.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(ifampnoiseentry, 2, 4, 5, 6);

            grid.Children.Add(ifampgain, 0, 2, 6, 7);
            ifampgain.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(ifampgainentry, 0, 2, 7, 8);

            grid.Children.Add(cablelossB, 2, 4, 6, 7);
            cablelossB.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(cablelossentryB, 2, 4, 7, 8);

            // The receiver noise figure occupies only the left pair of rows 8 and 9, leaving the
            // right pair free for the reset button.
            grid.Children.Add(recnoisefig, 0, 2, 8, 9);
            recnoisefig.VerticalOptions = LayoutOptions.End;
            grid.Children.Add(recnoiseentry, 0, 2, 9, 10);

            

            clear.Text = "Reset";
            // Clicked is wired once here and is not part of addHandlers/removeHandlers, so
            // resetting never detaches the button itself.
            clear.Clicked += resetButton;
            clear.VerticalOptions = LayoutOptions.End;
            clear.HorizontalOptions = LayoutOptions.Center;

            // Android alone gets an 8-unit margin around the reset button; other platforms keep
            // the default.
            if (Device.OS == TargetPlatform.Android)
            {
                clear.Margin = new Thickness(8, 8, 8, 8);
            }

            // The button spans the right pair across rows 8 and 9 and aligns to the bottom, level
            // with the receiver noise entry.
            grid.Children.Add(clear, 2, 4, 8, 10);

            grid.Children.Add(separtor, 0, 4, 10, 11);
            grid.Children.Add(snf, 0, 4, 11, 12);

            // Handlers are attached only after every entry holds its suffixed initial text; see
            // the note on the seeding lines.
            addHandlers();

            
            // A ScrollView wraps the absolute layout so the grid stays reachable on screens
            // shorter than the content.
            ScrollView SAbsLayout = new ScrollView { Content = absLayout };
            Content = SAbsLayout;
            // First calculation uses the values copied from App.SNF above. The result uses the
            // "0.00" format, so 3.2749 shows as 3.27.
            snfcalc.calculate();
            snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");

            //Interaction
            var tip_tap = new TapGestureRecognizer();
            // The icon dims to half opacity for 200 ms as tap feedback, then restores and opens
            // the tip page. Each tap pushes a new modal page.
            tip_tap.Tapped += async (s, e) => {
                // Handle the tap
                tip.Opacity = 0.5;
                await Task.Delay(200);
                tip.Opacity = 1;
                infoTap();
            };
            tip.GestureRecognizers.Add(tip_tap);
        }

        /// <summary>
        /// Each of the nine entries gets the same trio: the shared focusText, its own TextChanged
        /// validator and its own Unfocused formatter. This list must stay in step with
        /// removeHandlers, or a reset would subscribe a handler twice and it would run twice per
        /// event.
        /// </summary>
        void addHandlers()
        {
            antnoientry.TextChanged += anoiseTextChange;
            antnoientry.Unfocused += anoisetUnfocusText;
            antnoientry.Focused += focusText;

            feedlossentry.TextChanged += feedlosstextChanged;
            feedlossentry.Unfocused += feedlossUnfocused;
            feedlossentry.Focused += focusText;

            


            lnbnoisentry.TextChanged += lnbnoiseTextChange;
            lnbnoisentry.Unfocused += lnbnoiseUnfocused;
            lnbnoisentry.Focused += focusText;

            lnbgainentry.TextChanged += lnbgainTextChange;
            lnbgainentry.Unfocused += lnbgainUnfocusText;
            lnbgainentry.Focused += focusText;

            cablelossentry.TextChanged += cablelossTextChange;
            cablelossentry.Unfocused += cablelossUnfocusText;
            cablelossentry.Focused += focusText;

            ifampnoiseentry.TextChanged += ifampnoiseTextChange;
            ifampnoiseentry.Unfocused += ifampnoisesUnfocusText;
            ifampnoiseentry.Focused += focusText;

            ifampgainentry.TextChanged += ifampgainTextChange;
            ifampgainentry.Unfocused += ifampgainUnfocusText;
            ifampgainentry.Focused += focusText;

            cablelossentryB.TextChanged += cablelossBTextChange;
            cablelossentryB.Unfocused += cablelossBUnfocusText;
            cablelossentryB.Focused += focusText;

            recnoiseentry.TextChanged += recnoiseTextChange;
            recnoiseentry.Unfocused += recnoiseUnfocusText;
            recnoiseentry.Focused += focusText;

           



        }

        /// <summary>
        /// Mirror of addHandlers. Detaching every TextChanged lets resetButton write suffixed text
        /// such as "45 dB" without the validators reverting it.
        /// </summary>
        void removeHandlers()
        {
            antnoientry.TextChanged -= anoiseTextChange;
            antnoientry.Unfocused -= anoisetUnfocusText;
            antnoientry.Focused -= focusText;

            feedlossentry.TextChanged -= feedlosstextChanged;
            feedlossentry.Unfocused -= feedlossUnfocused;
            feedlossentry.Focused -= focusText;




            lnbnoisentry.TextChanged -= lnbnoiseTextChange;
            lnbnoisentry.Unfocused -= lnbnoiseUnfocused;
            lnbnoisentry.Focused -= focusText;

            lnbgainentry.TextChanged -= lnbgainTextChange;
            lnbgainentry.Unfocused -= lnbgainUnfocusText;
            lnbgainentry.Focused -= focusText;

            cablelossentry.TextChanged -= cablelossTextChange;
            cablelossentry.Unfocused -= cablelossUnfocusText;
            cablelossentry.Focused -= focusText;

            ifampnoiseentry.TextChanged -= ifampnoiseTextChange;
            ifampnoiseentry.Unfocused -= ifampnoisesUnfocusText;
            ifampnoiseentry.Focused -= focusText;

            ifampgainentry.TextChanged -= ifampgainTextChange;
            ifampgainentry.Unfocused -= ifampgainUnfocusText;
            ifampgainentry.Focused -= focusText;

            cablelossentryB.TextChanged -= cablelossBTextChange;
            cablelossentryB.Unfocused -= cablelossBUnfocusText;
            cablelossentryB.Focused -= focusText;

            recnoiseentry.TextChanged -= recnoiseTextChange;
            recnoiseentry.Unfocused -= recnoiseUnfocusText;
            recnoiseentry.Focused -= focusText;
        }

        /// <summary>
        /// Opens the noise-figure tip page modally on top of this page; the awaited push returns
        /// once the page is shown.
        /// </summary>
        async void infoTap()
        {
            snftippage page = new snftippage();
            await Navigation.PushModalAsync(page);
        }

        /// <summary>
        /// Returns true only when the text is non-blank and starts with a digit. For a leading
        /// non-digit, such as "." or "-", the sender's text is cleared and false is returned.
        /// </summary>
        bool checkDigit(object sender,string s)
        {
            if (!string.IsNullOrWhiteSpace(s))
            {
                // Setting Text to null here raises TextChanged again from inside the current
                // handler. That nested call sees null text, stores 0 and recalculates, so the
                // field ends up empty and zero.
                if (!char.IsDigit(s[0]))
                {
                    (sender as DoneEntry).Text = null;
                    return false;
                }
                return true;
            }
            else
                return false;

        }

        /// <summary>
        /// Shared Focused handler that empties the entry so the user types a fresh number without
        /// the unit. The cleared text goes through that entry's TextChanged as null, which sets the
        /// parameter to 0 and recalculates at once.
        /// </summary>
        void focusText(object sender, FocusEventArgs e)
        {
            (sender as DoneEntry).Text = null;
        }

        /// <summary>
        /// True only for strings made wholly of digits, dots and commas. An empty string fails
        /// because the pattern needs at least one character.
        /// </summary>
        public static bool IsValid(string str)
        {
            return Validator.IsMatch(str);
        }

        /// <summary>
        /// Runs when the antenna temperature entry loses focus. It parses what was typed, clamps it
        /// to 0 to 100 and rewrites the text with " K".
        /// </summary>
        void anoisetUnfocusText(object sender, FocusEventArgs e)
        {
            Double anoise = 0;
            // TextChanged is detached while the text is rewritten. Otherwise appending " K" would
            // fail IsValid and the validator would revert to the previous text.
            antnoientry.TextChanged -= anoiseTextChange;
            String valuetest = antnoientry.Text;
            if (valuetest != null && valuetest.Length > 5)
            {
                valuetest.Remove(valuetest.Length - 1);
            }
            // Blank text, for example after focusing and leaving without typing, leaves anoise at
            // 0. The focus-triggered TextChanged has already stored 0 in that case.
            if (!string.IsNullOrWhiteSpace(valuetest))
            {
                anoise = Double.Parse(valuetest.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            // Typing is limited to two decimals, so rounding to three places normally leaves the
            // value unchanged; "12.5" stays 12.5.
            Double rounded = Math.Round(anoise, 3);
            antnoientry.Text = rounded.ToString();
            // Only out-of-range values are stored again here. In-range values were already stored
            // by TextChanged on the last keystroke. Example: "150" becomes "100", the model gets
            // 100, and the result is recalculated.
            if (rounded > 100)
            {
                antnoientry.Text = "100";
                rounded = 100;
                snfcalc.antennanoisetemp = 100;
                App.SNF.antennanoisetemp = snfcalc.antennanoisetemp;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            else if (rounded < 0)
            {
                antnoientry.Text = "0";
                rounded = 0;
                snfcalc.antennanoisetemp = 0;
                App.SNF.antennanoisetemp = snfcalc.antennanoisetemp;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }

            // The unit is appended last so that the clamped or rounded number is what precedes "
            // K", for example "100 K".
            antnoientry.Text = antnoientry.Text + " K";
            antnoientry.TextChanged += anoiseTextChange;
        }

        /// <summary>
        /// Validates each edit of the antenna temperature. Accepted text is parsed and stored in
        /// both snfcalc and App.SNF, then the result is recalculated. Rejected text is rolled back
        /// to the previous value.
        /// </summary>
        void anoiseTextChange(object sender, TextChangedEventArgs e)
        {
            Double anoise = 0;
            String s = e.NewTextValue;
            DoneEntry entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {
                int outcome = 0;
                // Splitting and subtracting one counts the occurrences: "1,5" splits into two
                // parts, so commas is 1.
                int commas = s.Split(',').Length - 1;
                int dots = s.Split('.').Length - 1;
                int minuses = entry.Text.Split('-').Length - 1;
                int separators = commas + dots;
                // outcome is the number of characters after the first separator. With "12.345" it
                // is 3, which the check below rejects, while "12." gives 0 and is accepted.
                if (separators > 0)
                {
                    if (dots > 0)
                    {
                        outcome = s.Split('.')[1].Length;
                    }
                    else if (commas > 0)
                    {
                        outcome = s.Split(',')[1].Length;
                    }
                }
                // Accepted text has only digits and separators, at most one separator and no more
                // than two decimals. "1.2.3" fails on separators and "7,125" fails on outcome.
                if (IsValid(e.NewTextValue) && separators < 2 && minuses < 2 && checkDigit(sender, entry.Text) && outcome < 3)
                {
                    entry.Text = e.NewTextValue;
                    anoise = Double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                else
                {
                    // Restoring the old text raises TextChanged again with that text, which
                    // normally passes. The model therefore keeps the number from before the
                    // rejected keystroke.
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                // Empty text, or text whose first character is not a digit, counts as zero, so the
                // result updates while the field is cleared.
                anoise = 0;
            }
            // Values are not clamped while typing, so "250" is stored and used in the calculation
            // until the Unfocused handler limits it to 100.
            snfcalc.antennanoisetemp = anoise;
            App.SNF.antennanoisetemp = snfcalc.antennanoisetemp;
            snfcalc.calculate();
            snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
        }

        /// <summary>
        /// Chooses the portrait image when the page is taller than wide and the landscape image
        /// otherwise.
        /// </summary>
        void OnSizeChanged(object sender, EventArgs e)
        {
            background.Source = Height > Width ? ImageSource.FromFile("backgroundportrait") : ImageSource.FromFile("backgroundlandscape");
        }

        /// <summary>
        /// Same validation as the antenna field, applied to feed losses in dB. A comma is accepted
        /// as the decimal mark, so "0,5" is parsed as 0.5.
        /// </summary>
        void feedlosstextChanged(object sender, TextChangedEventArgs e)
        {
            Double feedloss = 0;
            String s = e.NewTextValue;
            DoneEntry entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {
                int outcome = 0;
                int commas = s.Split(',').Length - 1;
                int dots = s.Split('.').Length - 1;
                int minuses = entry.Text.Split('-').Length - 1;
                int separators = commas + dots;
                if (separators > 0)
                {
                    if (dots > 0)
                    {
                        outcome = s.Split('.')[1].Length;
                    }
                    else if (commas > 0)
                    {
                        outcome = s.Split(',')[1].Length;
                    }
                }
                if (IsValid(e.NewTextValue) && separators < 2 && minuses < 2 && checkDigit(sender, entry.Text) && outcome < 3)
                {
                    entry.Text = e.NewTextValue;
                    feedloss = Double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                feedloss = 0;
            }
            snfcalc.feedlosses = feedloss;
            App.SNF.feedlosses = snfcalc.feedlosses;
            snfcalc.calculate();
            snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
        }

        /// <summary>
        /// Formats the feed-loss entry on leaving it. The value is clamped to 0 to 3 dB and " dB"
        /// is appended while the validator is detached.
        /// </summary>
        void feedlossUnfocused(object sender, FocusEventArgs e)
        {
            Double feedloss = 0;
            feedlossentry.TextChanged -= feedlosstextChanged;
            String valuetest = feedlossentry.Text;
            if (valuetest != null && valuetest.Length > 5)
            {
                valuetest.Remove(valuetest.Length - 1);
            }
            if (!string.IsNullOrWhiteSpace(valuetest))
            {
                feedloss = Double.Parse(valuetest.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            else
            {
                feedloss = 0;
            }

            Double rounded = Math.Round(feedloss,3);
            feedlossentry.Text = feedloss.ToString();
            // Example: typing "5" stores 5 while typing. On leaving, the entry shows "3 dB", and
            // the model and App.SNF get 3 before recalculating.
            if (rounded > 3)
            {
                feedlossentry.Text = "3";
                rounded = 100;
                snfcalc.feedlosses = 3;
                App.SNF.feedlosses = snfcalc.feedlosses;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            else if (rounded < 0)
            {
                feedlossentry.Text = "0";
                rounded = 0;
                snfcalc.feedlosses = 0;
                App.SNF.feedlosses = snfcalc.feedlosses;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }

            feedlossentry.Text = feedlossentry.Text + " dB";
            feedlossentry.TextChanged += feedlosstextChanged;
        }

        /// <summary>
        /// Validates edits of the LNB noise figure. The value goes into LNBnoisefigure in snfcalc
        /// and lnbnoisefigure in App.SNF, followed by a recalculation.
        /// </summary>
        void lnbnoiseTextChange(object sender, TextChangedEventArgs e)
        {
            Double lnbloss = 0;
            String s = e.NewTextValue;
            DoneEntry entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {

                int outcome = 0;
                int commas = s.Split(',').Length - 1;
                int dots = s.Split('.').Length - 1;
                int minuses = entry.Text.Split('-').Length - 1;
                int separators = commas + dots;
                if (separators > 0)
                {
                    if (dots > 0)
                    {
                        outcome = s.Split('.')[1].Length;
                    }
                    else if (commas > 0)
                    {
                        outcome = s.Split(',')[1].Length;
                    }
                }
                if (IsValid(e.NewTextValue) && separators < 2 && minuses < 2 && checkDigit(sender, entry.Text) && outcome < 3)
                {
                    entry.Text = e.NewTextValue;
                    lnbloss = Double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                lnbloss = 0;
            }
            snfcalc.LNBnoisefigure = lnbloss;
            App.SNF.lnbnoisefigure = snfcalc.LNBnoisefigure;
            snfcalc.calculate();
            snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
        }

        /// <summary>
        /// On leaving the LNB noise entry, the typed value is written back and clamped to 0 to 10
        /// dB, then " dB" is appended with TextChanged detached.
        /// </summary>
        void lnbnoiseUnfocused(object sender, FocusEventArgs e)
        {
            Double lnbloss = 0;
            lnbnoisentry.TextChanged -= lnbnoiseTextChange;
            String valuetest = lnbnoisentry.Text;
            if (valuetest != null && valuetest.Length > 5)
            {
                valuetest.Remove(valuetest.Length - 1);
            }
            if (!string.IsNullOrWhiteSpace(valuetest))
            {
                lnbloss = Double.Parse(valuetest.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            }

            Double rounded = Math.Round(lnbloss,3);
            lnbnoisentry.Text = lnbloss.ToString();
            // Example: "12.5" exceeds 10, so the entry shows "10 dB" and 10 is stored and used for
            // the result.
            if (rounded > 10)
            {
                lnbnoisentry.Text = "10";
                rounded = 100;
                snfcalc.LNBnoisefigure = 10;
                App.SNF.lnbnoisefigure = snfcalc.LNBnoisefigure;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            else if(rounded < 0)
            {
                lnbnoisentry.Text = "0";
                rounded = 0;
                snfcalc.LNBnoisefigure = 0;
                App.SNF.lnbnoisefigure = snfcalc.LNBnoisefigure;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            lnbnoisentry.Text = lnbnoisentry.Text + " dB";
            lnbnoisentry.TextChanged += lnbnoiseTextChange;

        }

        /// <summary>
        /// On leaving the LNB gain entry, the rounded value is written back and clamped to 0 to 80
        /// dB before the unit is appended.
        /// </summary>
        void lnbgainUnfocusText(object sender, FocusEventArgs e)
        {
            Double lnbg = 0;
            lnbgainentry.TextChanged -= lnbgainTextChange;
            String valuetest = lnbgainentry.Text;
            if (valuetest != null && valuetest.Length > 5)
            {
                valuetest.Remove(valuetest.Length - 1);
            }
            if (!string.IsNullOrWhiteSpace(valuetest))
            {
                lnbg = Double.Parse(valuetest.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            else
            {
                lnbg = 0;
            }


            Double rounded = Math.Round(lnbg,3);
            lnbgainentry.Text = rounded.ToString();
            // Example: "95" becomes "80 dB", with 80 stored in snfcalc.LNBgain and App.SNF.gainlnb
            // before recalculation.
            if (rounded > 80)
            {
                lnbgainentry.Text = "80";
                rounded = 100;
                snfcalc.LNBgain = 80;
                App.SNF.gainlnb = snfcalc.LNBgain;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            else if(rounded < 0)
            {
                lnbgainentry.Text = "0";
                rounded = 0;
                snfcalc.LNBgain = 0;
                App.SNF.gainlnb = snfcalc.LNBgain;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            lnbgainentry.Text = lnbgainentry.Text + " dB";
            lnbgainentry.TextChanged += lnbgainTextChange;
        }

        /// <summary>
        /// Validates edits of the LNB gain with the same rules as the other fields. Accepted
        /// numbers are stored in snfcalc.LNBgain and App.SNF.gainlnb.
        /// </summary>
        void lnbgainTextChange(object sender, TextChangedEventArgs e)
        {
            Double lnbg = 0;
            String s = e.NewTextValue;
            DoneEntry entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {

                int outcome = 0;
                int commas = s.Split(',').Length - 1;
                int dots = s.Split('.').Length - 1;
                int minuses = entry.Text.Split('-').Length - 1;
                int separators = commas + dots;
                if (separators > 0)
                {
                    if (dots > 0)
                    {
                        outcome = s.Split('.')[1].Length;
                    }
                    else if (commas > 0)
                    {
                        outcome = s.Split(',')[1].Length;
                    }
                }
                if (IsValid(e.NewTextValue) && separators < 2 && minuses < 2 && checkDigit(sender, entry.Text) && outcome < 3)
                {
                    entry.Text = e.NewTextValue;
                    lnbg = Double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                lnbg = 0;
            }
            snfcalc.LNBgain = lnbg;
            App.SNF.gainlnb = snfcalc.LNBgain;
            snfcalc.calculate();
            snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
        }

        /// <summary>
        /// On leaving the first cable-loss entry, the rounded value is written back and clamped to
        /// 0 to 100 dB, then " dB" is appended with the validator detached.
        /// </summary>
        void cablelossUnfocusText(object sender, FocusEventArgs e)
        {
            Double cableloss = 0;
            cablelossentry.TextChanged -= cablelossTextChange;
            String valuetest = cablelossentry.Text;
            if (valuetest != null && valuetest.Length > 5)
            {
                valuetest.Remove(valuetest.Length - 1);
            }
            if (!string.IsNullOrWhiteSpace(valuetest))
            {
                cableloss = Double.Parse(valuetest.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            else
            {
                cableloss = 0;
            }


            Double rounded = Math.Round(cableloss,3);
            cablelossentry.Text = rounded.ToString();
            // Example: "120" becomes "100 dB" and 100 is stored. "45.25" is in range, is shown as
            // "45.25 dB" and is not stored again.
            if (rounded > 100)
            {
                cablelossentry.Text = "100";
                rounded = 100;
                snfcalc.cableloss = 100;
                App.SNF.cableloss = snfcalc.cableloss;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            else if (rounded < 0)
            {
                cablelossentry.Text = "0";
                rounded = 0;
                snfcalc.cableloss = 0;
                App.SNF.cableloss = snfcalc.cableloss;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            cablelossentry.Text = cablelossentry.Text + " dB";
            cablelossentry.TextChanged += cablelossTextChange;
        }

        /// <summary>
        /// Validates edits of the first cable loss; accepted values go to snfcalc.cableloss and
        /// App.SNF.cableloss.
        /// </summary>
        void cablelossTextChange(object sender, TextChangedEventArgs e)
        {
            Double cableloss = 0;
            String s = e.NewTextValue;
            DoneEntry entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {

                int outcome = 0;
                int commas = s.Split(',').Length - 1;
                int dots = s.Split('.').Length - 1;
                int minuses = entry.Text.Split('-').Length - 1;
                int separators = commas + dots;
                if (separators > 0)
                {
                    if (dots > 0)
                    {
                        outcome = s.Split('.')[1].Length;
                    }
                    else if (commas > 0)
                    {
                        outcome = s.Split(',')[1].Length;
                    }
                }
                if (IsValid(e.NewTextValue) && separators < 2 && minuses < 2 && checkDigit(sender, entry.Text) && outcome < 3)
                {
                    entry.Text = e.NewTextValue;
                    cableloss = Double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                cableloss = 0;
            }
            snfcalc.cableloss = cableloss;
            App.SNF.cableloss = snfcalc.cableloss;
            snfcalc.calculate();
            snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
        }

        /// <summary>
        /// On leaving the IF amplifier noise entry, the rounded value is written back and clamped
        /// to 0 to 30 dB before the unit is appended.
        /// </summary>
        void ifampnoisesUnfocusText(object sender, FocusEventArgs e)
        {
            ifampnoiseentry.TextChanged -= ifampnoiseTextChange;
            String valuetest = ifampnoiseentry.Text;
            if (valuetest != null && valuetest.Length > 5)
            {
                valuetest.Remove(valuetest.Length - 1);
            }
            Double ifampnoiseloss = 0;
            if (!string.IsNullOrWhiteSpace(valuetest))
            {
                ifampnoiseloss = Double.Parse(valuetest.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            else
            {
                ifampnoiseloss = 0;
            }
            Double rounded = Math.Round(ifampnoiseloss, 3);
            ifampnoiseentry.Text = rounded.ToString();
            // Example: "40" becomes "30 dB", with 30 stored in IFampnoisefigure and
            // ifamplifiernoisefig.
            if (rounded > 30)
            {
                ifampnoiseentry.Text = "30";
                rounded = 100;
                snfcalc.IFampnoisefigure = 30;
                App.SNF.ifamplifiernoisefig = snfcalc.IFampnoisefigure;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            else if (rounded < 0)
            {
                ifampnoiseentry.Text = "0";
                rounded = 0;
                snfcalc.IFampnoisefigure = 0;
                App.SNF.ifamplifiernoisefig = snfcalc.IFampnoisefigure;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            ifampnoiseentry.Text = ifampnoiseentry.Text + " dB";
            ifampnoiseentry.TextChanged += ifampnoiseTextChange;
        }

        /// <summary>
        /// Validates edits of the IF amplifier noise figure and recalculates after each accepted
        /// keystroke.
        /// </summary>
        void ifampnoiseTextChange(object sender, TextChangedEventArgs e)
        {
            Double ifampnoiseloss = 0;
            String s = e.NewTextValue;
            DoneEntry entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {

                int outcome = 0;
                int commas = s.Split(',').Length - 1;
                int dots = s.Split('.').Length - 1;
                int minuses = entry.Text.Split('-').Length - 1;
                int separators = commas + dots;
                if (separators > 0)
                {
                    if (dots > 0)
                    {
                        outcome = s.Split('.')[1].Length;
                    }
                    else if (commas > 0)
                    {
                        outcome = s.Split(',')[1].Length;
                    }
                }
                if (IsValid(e.NewTextValue) && separators < 2 && minuses < 2 && checkDigit(sender, entry.Text) && outcome < 3)
                {
                    entry.Text = e.NewTextValue;
                    ifampnoiseloss = Double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                ifampnoiseloss = 0;
            }
            snfcalc.IFampnoisefigure = ifampnoiseloss;
            App.SNF.ifamplifiernoisefig = snfcalc.IFampnoisefigure;
            snfcalc.calculate();
            snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
        }

        /// <summary>
        /// On leaving the IF amplifier gain entry, the rounded value is written back and clamped to
        /// 0 to 50 dB, with TextChanged detached while the text is rewritten.
        /// </summary>
        void ifampgainUnfocusText(object sender, FocusEventArgs e)
        {
            ifampgainentry.TextChanged -= ifampgainTextChange;  
            String valuetest = ifampgainentry.Text;
            if (valuetest != null && valuetest.Length > 5)
            {
                valuetest.Remove(valuetest.Length - 1);
            }
            Double ifampgainloss = 0;
            if (!string.IsNullOrWhiteSpace(valuetest))
            {
                ifampgainloss = Double.Parse(valuetest.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            else
            {
                ifampgainloss = 0;
            }
            Double rounded = Math.Round(ifampgainloss,3);
            ifampgainentry.Text = rounded.ToString();
            // Example: "60" becomes "50 dB" and 50 is stored in snfcalc.IFampgain and
            // App.SNF.ifamplifiergain.
            if (rounded > 50)
            {
                ifampgainentry.Text = "50";
                rounded = 100;
                snfcalc.IFampgain = 50;
                App.SNF.ifamplifiergain = snfcalc.IFampgain;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            else if (rounded < 0)
            {
                ifampgainentry.Text = "0";
                rounded = 0;
                snfcalc.IFampgain = 0;
                App.SNF.ifamplifiergain = snfcalc.IFampgain;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            ifampgainentry.Text = ifampgainentry.Text + " dB";
            ifampgainentry.TextChanged += ifampgainTextChange;
        }

        /// <summary>
        /// Validates edits of the IF amplifier gain; accepted values go to snfcalc.IFampgain and
        /// App.SNF.ifamplifiergain.
        /// </summary>
        void ifampgainTextChange(object sender, TextChangedEventArgs e)
        {
            Double ifampgainloss = 0;
            String s = e.NewTextValue;
            DoneEntry entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {

                int outcome = 0;
                int commas = s.Split(',').Length - 1;
                int dots = s.Split('.').Length - 1;
                int minuses = entry.Text.Split('-').Length - 1;
                int separators = commas + dots;
                if (separators > 0)
                {
                    if (dots > 0)
                    {
                        outcome = s.Split('.')[1].Length;
                    }
                    else if (commas > 0)
                    {
                        outcome = s.Split(',')[1].Length;
                    }
                }
                if (IsValid(e.NewTextValue) && separators < 2 && minuses < 2 && checkDigit(sender, entry.Text) && outcome < 3)
                {
                    entry.Text = e.NewTextValue;
                    ifampgainloss = Double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                ifampgainloss = 0;
            }
            snfcalc.IFampgain = ifampgainloss;
            App.SNF.ifamplifiergain = snfcalc.IFampgain;
            snfcalc.calculate();
            snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
        }

        /// <summary>
        /// On leaving the second cable-loss entry, the value is clamped to 0 to 50 dB. This is a
        /// tighter limit than the 100 dB of the first cable-loss field.
        /// </summary>
        void cablelossBUnfocusText(object sender, FocusEventArgs e)
        {
            cablelossentryB.TextChanged -= cablelossBTextChange;
            String valuetest = cablelossentryB.Text;
            if (valuetest != null && valuetest.Length > 5)
            {
                valuetest.Remove(valuetest.Length - 1);
            }
            Double cableloss = 0;
            if (!string.IsNullOrWhiteSpace(valuetest))
            {
                cableloss = Double.Parse(valuetest.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            else
            {
                cableloss = 0;
            }

            Double rounded = Math.Round(cableloss,3);
            cablelossentryB.Text = rounded.ToString();
            // Example: "75" becomes "50 dB" and 50 is stored in cablelossB on both objects.
            if (rounded > 50)
            {
                cablelossentryB.Text = "50";
                rounded = 100;
                snfcalc.cablelossB = 50;
                App.SNF.cablelossB = snfcalc.cablelossB;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            else if (rounded < 0)
            {
                cablelossentryB.Text = "0";
                rounded = 0;
                snfcalc.cablelossB = 0;
                App.SNF.cablelossB = snfcalc.cablelossB;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            cablelossentryB.Text = cablelossentryB.Text + " dB";
            cablelossentryB.TextChanged += cablelossBTextChange;
        }

        /// <summary>
        /// Validates edits of the second cable loss. It writes to cablelossB, so it never affects
        /// the first cable-loss value.
        /// </summary>
        void cablelossBTextChange(object sender, TextChangedEventArgs e)
        {
            Double cableloss = 0;
            String s = e.NewTextValue;
            DoneEntry entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {

                int outcome = 0;
                int commas = s.Split(',').Length - 1;
                int dots = s.Split('.').Length - 1;
                int minuses = entry.Text.Split('-').Length - 1;
                int separators = commas + dots;
                if (separators > 0)
                {
                    if (dots > 0)
                    {
                        outcome = s.Split('.')[1].Length;
                    }
                    else if (commas > 0)
                    {
                        outcome = s.Split(',')[1].Length;
                    }
                }
                if (IsValid(e.NewTextValue) && separators < 2 && minuses < 2 && checkDigit(sender, entry.Text) && outcome < 3)
                {
                    entry.Text = e.NewTextValue;
                    cableloss = Double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                cableloss = 0;
            }
            snfcalc.cablelossB = cableloss;
            App.SNF.cablelossB = snfcalc.cablelossB;
            snfcalc.calculate();
            snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
        }

        /// <summary>
        /// On leaving the receiver noise entry, the rounded value is written back and clamped to 0
        /// to 30 dB, then " dB" is appended.
        /// </summary>
        void recnoiseUnfocusText(object sender, FocusEventArgs e)
        {
            recnoiseentry.TextChanged -= recnoiseTextChange;
            String valuetest = recnoiseentry.Text;
            if (valuetest != null && valuetest.Length > 5)
            {
                valuetest.Remove(valuetest.Length - 1);
            }
            Double recnoise = 0;
            if (!string.IsNullOrWhiteSpace(valuetest))
            {
                recnoise = Double.Parse(valuetest.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            else
            {
                recnoise = 0;
            }

            Double rounded = Math.Round(recnoise,3);
            recnoiseentry.Text = rounded.ToString();
            // Example: "33.5" becomes "30 dB" and 30 is stored in recnoisefig and
            // App.SNF.recievernoisefigure.
            if (rounded > 30)
            {
                recnoiseentry.Text = "30";
                rounded = 100;
                snfcalc.recnoisefig = 30;
                App.SNF.recievernoisefigure = snfcalc.recnoisefig;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            else if (rounded < 0)
            {
                recnoiseentry.Text = "0";
                rounded = 0;
                snfcalc.recnoisefig = 0;
                App.SNF.recievernoisefigure = snfcalc.recnoisefig;
                snfcalc.calculate();
                snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            }
            recnoiseentry.Text = recnoiseentry.Text + " dB";
            recnoiseentry.TextChanged += recnoiseTextChange;
        }

        /// <summary>
        /// Validates edits of the receiver noise figure; accepted values are stored in both objects
        /// and the result is recalculated.
        /// </summary>
        void recnoiseTextChange(object sender, TextChangedEventArgs e)
        {
            Double recnoise = 0;
            String s = e.NewTextValue;
            DoneEntry entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(s) && checkDigit(sender, s))
            {

                int outcome = 0;
                int commas = s.Split(',').Length - 1;
                int dots = s.Split('.').Length - 1;
                int minuses = entry.Text.Split('-').Length - 1;
                int separators = commas + dots;
                if (separators > 0)
                {
                    if (dots > 0)
                    {
                        outcome = s.Split('.')[1].Length;
                    }
                    else if (commas > 0)
                    {
                        outcome = s.Split(',')[1].Length;
                    }
                }
                if (IsValid(e.NewTextValue) && separators < 2 && minuses < 2 && checkDigit(sender, entry.Text) && outcome < 3)
                {
                    entry.Text = e.NewTextValue;
                    recnoise = Double.Parse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                else
                {
                    entry.Text = e.OldTextValue;
                    return;
                }
            }
            else
            {
                recnoise = 0;
            }

            snfcalc.recnoisefig = recnoise;
            App.SNF.recievernoisefigure = snfcalc.recnoisefig;
            snfcalc.calculate();
            snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
        }

        /// <summary>
        /// Restores fixed defaults to App.SNF, the calculator and the entry texts: 0 K, 0, 1, 45,
        /// 10, 10, 15, 15 and 15 dB.
        /// </summary>
        void resetButton(object sender, EventArgs e)
        {
            // Detaching first is required because the texts written below carry unit suffixes;
            // attached validators would fail them on the regex and revert each one.
            removeHandlers();
            App.SNF.antennanoisetemp = 0;
            snfcalc.antennanoisetemp = 0;
            antnoientry.Text = "0 K";
            App.SNF.feedlosses = 0;
            snfcalc.feedlosses = 0;
            feedlossentry.Text = "0 dB";
            App.SNF.lnbnoisefigure = 1;
            snfcalc.LNBnoisefigure = 1;
            lnbnoisentry.Text = "1 dB";
            App.SNF.gainlnb = 45;
            lnbgainentry.Text = "45 dB";
            snfcalc.LNBgain = 45;
            App.SNF.cableloss = 10;
            cablelossentry.Text = "10 dB";
            snfcalc.cableloss = 10;
            App.SNF.ifamplifiernoisefig = 10;
            ifampnoiseentry.Text = "10 dB";
            snfcalc.IFampnoisefigure = 10;
            App.SNF.ifamplifiergain = 15;
            ifampgainentry.Text = "15 dB";
            snfcalc.IFampgain = 15;
            App.SNF.cablelossB = 15;
            cablelossentryB.Text = "15 dB";
            snfcalc.cablelossB = 15;
            App.SNF.recievernoisefigure = 15;
            recnoiseentry.Text = "15 dB";
            snfcalc.recnoisefig = 15;
            // Recalculation runs only once, after all nine inputs hold their defaults, so no
            // intermediate mix of old and new values is displayed.
            snfcalc.calculate();
            snf.Text = ("System Noise Figure: " + snfcalc.systemnoisefigure.ToString("0.00") + " dB");
            // Reattaching restores normal editing. Together with the earlier removeHandlers call,
            // this keeps exactly one subscription per handler.
            addHandlers();
        }
    }
}
