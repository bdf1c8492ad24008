/*
 * Converts between a noise figure in dB and a noise temperature in kelvin on a page with two entry
 * boxes. Typing in either box runs a TextChanged handler. The handler accepts digits with at most
 * one point or comma and two decimal places, reverts to the previous text otherwise, and keeps the
 * parsed number in a field. When a box loses focus, the other box is filled from an NfntCalc
 * conversion and both values are stored in App.NF, which also supplies the starting text. Focusing
 * a box clears it, so each edit starts from an empty box.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CyneVex.Classes;
using CyneVex.Functions;
using CyneVex.Tooltip;
using Xamarin.Forms;


namespace CyneVex.Pages
{
    public class NfNoisePage : ContentPage
    {
        /// <summary>
        /// Last accepted noise figure from the entry; set to 0 when the box is emptied, and read by
        /// nfUnfocusText.
        /// </summary>
        double noisefig;
        /// <summary>
        /// Last accepted noise temperature from the entry; set to 0 when the box is emptied, and
        /// read by ntUnfocusText.
        /// </summary>
        double noisetmp;
        /// <summary>
        /// Converter shared by both unfocus handlers, which read its noisefigure and noisetemp
        /// members to update App.NF.
        /// </summary>
        NfntCalc nfnt = new NfntCalc();

        Label noisefigure = new Label();
        Label noisefigureTitel = new Label();
        Label noisetemp = new Label();
        Label noisetempTitel = new Label();

        Slider nfslider = new Slider(0, 100, 0);
        Slider ntslider = new Slider(0, 10000, 0);

        DoneEntry noisefigentry = new DoneEntry();
        DoneEntry noisetempentry = new DoneEntry();

        Image background = new Image();

        
        /// <summary>
        /// Matches only when the whole string is one or more digits, points or commas, so a minus
        /// sign, a space or a unit suffix such as " dB" fails.
        /// </summary>
        static readonly Regex Validator = new Regex(
              @"^([0-9.,])+$");


        public NfNoisePage()
        {
            Title = "NF to Noise Temperature";


            noisefigureTitel.Text = "Noise Figure";
            noisefigureTitel.TextColor = Color.Black;
            noisefigureTitel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

            // The unit suffix is written here before any TextChanged handler is attached, so this
            // text is never validated.
            noisefigentry.Text = App.NF.noisefigure.ToString("0.00") + " dB";



            noisefigure.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            noisefigure.TextColor = Color.Black;


            noisetempTitel.Text = "Noise Temperature";
            noisetempTitel.TextColor = Color.Black;
            noisetempTitel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

            noisetempentry.Text = App.NF.noisetemp.ToString("0.00") + " K";



            noisetemp.TextColor = Color.Black;

            noisefigentry.Placeholder = "   dB";
            noisetempentry.Placeholder = "   K";

            noisefigentry.BackgroundColor = Color.Transparent;
            noisetempentry.BackgroundColor = Color.Transparent;

            background.Aspect = Aspect.AspectFill;
            // Tablets get a different background image file; all other idioms use the same one.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                background.Source = ImageSource.FromFile("backgroundportrait");
            }
            else background.Source = ImageSource.FromFile("cynevexb");

            Image SMWimage = new Image
            {
                Source = ImageSource.FromFile("smwlogo.png"),
                WidthRequest = 128,
                HeightRequest = 33,
            };

            Image arrow = new Image
            {
                Source = ImageSource.FromFile("arrow.png"),
                HeightRequest = 48,
                WidthRequest = 48,
                Margin = new Thickness(0, 0, 0, 0)
            };

            Image tip = new Image
            {
                Source = ImageSource.FromFile("tipicon.png"),
                HeightRequest = 28,
                WidthRequest = 28,
                Margin = new Thickness(0, 0, 0, 0)
            };

            var consGrid = new Grid { RowSpacing = 1, ColumnSpacing = 4 };
            var consGrid2 = new Grid { RowSpacing = 1, ColumnSpacing = 4 };

            var cons1box1 = new BoxView { Color = Color.White, HeightRequest = 1, Margin = new Thickness(0, 2, 0, 2) };
            var cons2box1 = new BoxView { Color = Color.White, HeightRequest = 1, Margin = new Thickness(0, 2, 0, 2) };

            var cons1frame = new Frame
            {
                Content = consGrid,
                BackgroundColor = new Color(192, 192, 192, 0.6),
                HasShadow = false,
                OutlineColor = Color.White,
                Padding = new Thickness(4, 4, 4, 4)
            };

            var cons2frame = new Frame
            {
                Content = consGrid2,
                BackgroundColor = new Color(192, 192, 192, 0.6),
                HasShadow = false,
                OutlineColor = Color.White,
                Padding = new Thickness(4, 4, 4, 4)
            };




            // The frames, arrow and background are placed in this layout with a mix of
            // proportional and absolute bounds, and the whole layout sits in a ScrollView.
            var absoluteLayout = new AbsoluteLayout();
            AbsoluteLayout.SetLayoutFlags(consGrid, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(consGrid, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(consGrid2, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(consGrid2, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(cons1frame, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
            // X is proportional (centred), Y is an absolute 44, and width and height are 94.5% and
            // 19.1% of the layout.
            AbsoluteLayout.SetLayoutBounds(cons1frame, new Rectangle(.5,  44, 0.945, 0.191));
            AbsoluteLayout.SetLayoutFlags(arrow, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.SizeProportional);
            // Position and size are all proportional: centred horizontally at 30% height, 9% of
            // the layout in each dimension.
            AbsoluteLayout.SetLayoutBounds(arrow, new Rectangle(.5, 0.30, 0.09, 0.09));
            AbsoluteLayout.SetLayoutFlags(cons2frame, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(cons2frame, new Rectangle(0.5, 0.451, 0.945, 0.191));
            AbsoluteLayout.SetLayoutFlags(background, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(background, new Rectangle(.0, .0, 1, 1));

            AbsoluteLayout.SetLayoutFlags(SMWimage, AbsoluteLayoutFlags.None);
            // Logo uses fully absolute bounds: 6 units from the top-left corner at a fixed 128 by
            // 33 size.
            AbsoluteLayout.SetLayoutBounds(SMWimage, new Rectangle(6, 6, 128, 33));
            AbsoluteLayout.SetLayoutFlags(tip, AbsoluteLayoutFlags.XProportional);
            // Only X is proportional (95% across); Y of 9.5 and the 28 by 28 size are absolute.
            AbsoluteLayout.SetLayoutBounds(tip, new Rectangle(0.95, 9.5, 28, 28));


            // Each frame's grid has two auto-height rows and a star row, with two fixed 110-wide
            // columns and a star column.
            consGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            consGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            consGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            consGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            consGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            consGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });


            // The title spans columns 0 and 1 in row 0; the entry sits alone in column 1 of row 1
            // (right and bottom bounds are exclusive).
            consGrid.Children.Add(noisefigureTitel, 0, 2, 0, 1);
            consGrid.Children.Add(noisefigentry, 1, 2, 1, 2);


            consGrid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            consGrid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            consGrid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            consGrid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            consGrid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            consGrid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });


            consGrid2.Children.Add(noisetempTitel, 0, 2, 0, 1);
            consGrid2.Children.Add(noisetempentry, 1, 2, 1, 2);

            noisefigure.Margin = new Thickness(0, 0, 0, 0);
            noisefigureTitel.Margin = new Thickness(0, 0, 0, 0);
            noisetemp.Margin = new Thickness(0, 0, 0, 0);
            noisetempTitel.Margin = new Thickness(0, 0, 0, 0);

            arrow.Margin = new Thickness(0, 4, 0, 4);

            arrow.HorizontalOptions = LayoutOptions.Center;
            tip.HorizontalOptions = LayoutOptions.End;


            // Children added later draw on top, so the background must be added first to stay
            // behind everything else.
            absoluteLayout.Children.Add(background);
            absoluteLayout.Children.Add(SMWimage);
            absoluteLayout.Children.Add(tip);
            absoluteLayout.Children.Add(cons1frame);
            absoluteLayout.Children.Add(arrow);
            absoluteLayout.Children.Add(cons2frame);

            ScrollView scrollView = new ScrollView();


            scrollView.Content = absoluteLayout;

            Content = scrollView;

            // Both entries share FocusText, but each has its own TextChanged and Unfocused
            // handler.
            noisefigentry.Focused += FocusText;
            noisefigentry.TextChanged += noiseFigChanged;
            noisefigentry.Unfocused += nfUnfocusText;
            noisetempentry.Focused += FocusText;
            noisetempentry.TextChanged += noiseTempChanged;
            noisetempentry.Unfocused += ntUnfocusText;


            var infotap = new TapGestureRecognizer();
            // The icon is dimmed to half opacity for 200 ms as tap feedback before the tip page
            // opens.
            infotap.Tapped += async (s, e) =>
            {
                tip.Opacity = 0.5;
                await Task.Delay(200);
                tip.Opacity = 1;
                infoTap();
            };
            tip.GestureRecognizers.Add(infotap);

        }

        async void infoTap()
        {
            // Opens nfnttippage modally on top of this page.
            await Navigation.PushModalAsync(new nfnttippage());
        }

        /// <summary>
        /// Parses the text as an integer and, above 10000, writes 10000 back to the temperature
        /// entry instead.
        /// </summary>
        void noiseTempEntry(object sender, TextChangedEventArgs e)
        {
            string newValue = e.NewTextValue;
            if (newValue.Length > 0 || newValue != "")
            {
                int val = int.Parse(newValue);
                if (val > 10000)
                {
                    val = 10000;
                    noisetempentry.Text = val.ToString();
                    return;
                }
                noisetempentry.Text = newValue;
            }
        }
        void noisefigureChanged(object sender, ValueChangedEventArgs e)
        {

        }

        /// <summary>
        /// Validates each edit of the noise figure box. Emptied or whitespace text stores 0.
        /// Accepted text is parsed into noisefig. Rejected text is replaced by the previous text.
        /// </summary>
        void noiseFigChanged(object sender, TextChangedEventArgs e)
        {
            double val = 0;
            string newValue = e.NewTextValue;
            DoneEntry entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(newValue))
            {
                if (checkDigit(sender, newValue))
                {
                    int decpoint = 0;

                    // Splitting yields one more piece than there are separators, so "1,5" gives a
                    // comma count of 1.
                    int komma = newValue.Split(',').Length - 1;
                    int punkt = newValue.Split('.').Length - 1;
                    int minus = entry.Text.Split('-').Length - 1;

                    int difpoint = punkt + komma;

                    if (difpoint > 0)
                    {
                        if (punkt > 0)
                        {
                            // Digits after the separator: "12.345" splits into "12" and "345",
                            // giving 3, which fails the limit below and restores "12.34".
                            decpoint = newValue.Split('.')[1].Length;
                        }
                        else if (komma > 0)
                        {
                            decpoint = newValue.Split(',')[1].Length;
                        }
                    }

                    // Accepts only when the regex matches, there is at most one point or comma,
                    // and there are at most two decimal places; "1.2.3" has two separators and is
                    // rejected.
                    if ((IsValid(e.NewTextValue)) && (difpoint < 2) && (minus < 2) && checkDigit(sender, entry.Text) && (decpoint < 3))
                    {
                        entry.Text = e.NewTextValue;
                        // A comma is turned into a point so "1,5" parses as 1.5 under the
                        // invariant culture; only a decimal point is allowed, not a sign or
                        // thousands separator.
                        val = double.Parse(newValue.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
                        noisefig = val;
                        return;
                    }

                    // Writing the old text raises TextChanged again, so the restored value passes
                    // through this handler once more.
                    entry.Text = e.OldTextValue;
                    return;
                }


            }



            // Reached for empty or whitespace text, and after checkDigit has cleared the box
            // because the first character was not a digit.
            val = 0;
            noisefig = val;

        }

        /// <summary>
        /// Same rules and steps as noiseFigChanged, but the accepted number is stored in noisetmp.
        /// </summary>
        void noiseTempChanged(object sender, TextChangedEventArgs e)
        {
            double val = 0;
            string newValue = e.NewTextValue;
            DoneEntry entry = sender as DoneEntry;
            if (!string.IsNullOrWhiteSpace(newValue))
            {
                if (checkDigit(sender, newValue))
                {
                    int decpoint = 0;

                    int komma = newValue.Split(',').Length - 1;
                    int punkt = newValue.Split('.').Length - 1;
                    int minus = entry.Text.Split('-').Length - 1;

                    int difpoint = punkt + komma;

                    if (difpoint > 0)
                    {
                        if (punkt > 0)
                        {
                            decpoint = newValue.Split('.')[1].Length;
                        }
                        else if (komma > 0)
                        {
                            decpoint = newValue.Split(',')[1].Length;
                        }
                    }

                    if ((IsValid(e.NewTextValue)) && (difpoint < 2) && (minus < 2) && checkDigit(sender, entry.Text) && (decpoint < 3))
                    {
                        entry.Text = e.NewTextValue;
                        val = double.Parse(newValue.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
                        noisetmp = val;
                        return;
                    }

                    entry.Text = e.OldTextValue;
                    return;
                }


            }



            val = 0;
            noisetmp = val;

        }
 
        public static bool IsValid(string str)
        {
            return (Validator.IsMatch(str));
        }


        /// <summary>
        /// Returns true when the first character is a digit. A non-digit start such as ".5" clears
        /// the sender's text and returns false. Null or whitespace text returns false without
        /// changing the text.
        /// </summary>
        bool checkDigit(object sender, string s)
        {
            if (!string.IsNullOrWhiteSpace(s))
            {
                if (!Char.IsDigit(s[0]))
                {
                    (sender as DoneEntry).Text = null;
                    return false;

                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clearing the text raises TextChanged with empty text, so the field behind this box is
        /// reset to 0 before the user types.
        /// </summary>
        void FocusText(object sender, FocusEventArgs e)
        {
            (sender as DoneEntry).Text = null;
        }

        /// <summary>
        /// Both TextChanged handlers are detached while text is written here, because the unit
        /// suffixes would fail the Validator and be reverted.
        /// </summary>
        void ntUnfocusText(object sender, FocusEventArgs e)
        {
            noisetempentry.TextChanged -= noiseTempChanged;
            noisefigentry.TextChanged -= noiseFigChanged;

            // If the box was focused and left without typing, noisetmp is 0 and the temperature
            // box ends up holding just " K".
            noisefigentry.Text = nfnt.calcNoiseFigure(noisetmp).ToString("0.00") + " " + "dB";

            noisetempentry.Text = noisetempentry.Text + " " + "K";

            // The noise figure is read from nfnt after calcNoiseFigure has run, while the
            // temperature is the entered value.
            App.NF.noisefigure = nfnt.noisefigure;
            App.NF.noisetemp = noisetmp;
            // Handlers are reattached last so that the next user edit is validated again.
            noisetempentry.TextChanged += noiseTempChanged;
            noisefigentry.TextChanged += noiseFigChanged;
        }



        /// <summary>
        /// Mirrors ntUnfocusText: detaches the handlers, fills the temperature box from the noise
        /// figure, appends the unit, stores both values and reattaches.
        /// </summary>
        void nfUnfocusText(object sender, FocusEventArgs e)
        {
            noisetempentry.TextChanged -= noiseTempChanged;
            noisefigentry.TextChanged -= noiseFigChanged;

            // The argument passed to calcNoiseTemp is ten times the entered noise figure, so 3 dB
            // is passed as 30.
            noisetempentry.Text = nfnt.calcNoiseTemp(noisefig * 10).ToString("0.00") + " " + "K";

            noisefigentry.Text = noisefigentry.Text + " " + "dB";

            // The entered figure is stored directly, and the temperature is read from nfnt after
            // calcNoiseTemp.
            App.NF.noisefigure = noisefig;
            App.NF.noisetemp = nfnt.noisetemp;
            noisetempentry.TextChanged += noiseTempChanged;
            noisefigentry.TextChanged += noiseFigChanged;
        }
    }
}
