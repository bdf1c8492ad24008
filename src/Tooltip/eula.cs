/*
 * Shows a terms-and-conditions page whose Accept button records acceptance and closes the page.
 * The constructor builds a logo, a title and four wrapped text paragraphs, with a
 * platform-specific store name in the first. It stacks them with the Accept button in a grid
 * inside a transparent frame, which lies over a full-size background image in an AbsoluteLayout
 * within a ScrollView. acceptClicked writes the running app version under the AcceptedTerms key of
 * the application property dictionary before popping the modal stack, so the page expects to be
 * shown modally.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;


namespace CyneVex.Tooltip
{
    public class eula : ContentPage
    {
        public eula()
        {
            this.Title = "Terms and conditions";

            Button acceptbutton = new Button
            {
                Text = "Accept"
            };
            Button cancelbutton = new Button
            {
                Text = "Cancel"
            };

            acceptbutton.Clicked += acceptClicked;
            cancelbutton.Clicked += cancelClicked;

            Label eulatitlelbl = new Label();
            Label eulatextlbl = new Label();

            // WordWrap with FillAndExpand lets the long sentences wrap onto as many lines as they
            // need, and the Auto grid rows they sit in grow to fit.
            eulatextlbl.LineBreakMode = LineBreakMode.WordWrap;
            eulatextlbl.VerticalOptions = LayoutOptions.FillAndExpand;

            eulatitlelbl.Text = " Terms and conditions";
            eulatitlelbl.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));

            // The store name is appended to the first paragraph; iOS and any platform other than
            // Android keep this default, and Android replaces it.
            string Tandclocation = " Apple Appstore:";
            if (Device.OS == TargetPlatform.Android)
            {
                Tandclocation = " Google Android Play:";
            }
            
            eulatextlbl.Text = "When using this App (CyneVex software) you have accepted the following terms and conditions in addition to those of" + Tandclocation;
            eulatextlbl.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            Label eulatextlbl2 = new Label();
            eulatextlbl2.LineBreakMode = LineBreakMode.WordWrap;
            eulatextlbl2.VerticalOptions = LayoutOptions.FillAndExpand;

            eulatextlbl2.Text = "CyneVex is provided ”as is” and it is only to be used as an advisory tool for approximations.";
            eulatextlbl2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            Label eulatextlbl3 = new Label();
            eulatextlbl3.LineBreakMode = LineBreakMode.WordWrap;
            eulatextlbl3.VerticalOptions = LayoutOptions.FillAndExpand;

            eulatextlbl3.Text = "Contoso Telecom Ltd and its CyneVex project partners assumes no responsibility or liability for losses, financial or other, neither direct, indirect nor consequential, resulting from the use of CyneVex software and its calculations.";
            eulatextlbl3.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            Label eulatextlbl4 = new Label();
            eulatextlbl4.Text = "CyneVex software and source code are the intellectual property of Contoso Telecom Ltd and must not be copied as a whole or in parts without prior written consent.";
            eulatextlbl4.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            Image background_img = new Image
            {
                Aspect = Aspect.AspectFill
            };
            // Tablets get a portrait background image and every other idiom gets a different one;
            // AspectFill scales the image to cover its bounds, cropping any overflow.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                background_img.Source = ImageSource.FromFile("backgroundportrait");
            }
            else
            {
                background_img.Source = ImageSource.FromFile("cynevexb");
            }

            background_img.Aspect = Aspect.AspectFill;

            Image smwlogo_img = new Image
            {
                Source = ImageSource.FromFile("smwlogo.png"),
                WidthRequest = 94,
                HeightRequest = 25,
                Margin = new Thickness(0, 5, 0, 5)
            };

            var absoluteLayout = new AbsoluteLayout();

            //Grid background
            Grid bgrid = new Grid
            {
                RowSpacing = 4,
                ColumnSpacing = 6
            };

            Frame contentFrame = new Frame
            {
                Content = bgrid,
                BackgroundColor = Color.Transparent,
                HasShadow = false,
                Padding = new Thickness(4, 0, 4, 4)
            };

            // With proportional X 0.5 and width 0.945 the frame is centred: on a 400-unit-wide
            // layout it is 378 wide at x = (400 - 378) × 0.5 = 11, with Y 0 and height sized to
            // its content.
            AbsoluteLayout.SetLayoutFlags(contentFrame, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(contentFrame, new Rectangle(0.5, 0, 0.945, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(bgrid, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(bgrid, new Rectangle(0, 0, 0.945, AbsoluteLayout.AutoSize));
            // The background image covers the layout's full width and height from the top-left
            // corner.
            AbsoluteLayout.SetLayoutFlags(background_img, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
            AbsoluteLayout.SetLayoutBounds(background_img, new Rectangle(0, 0, 1, 1));

            // Six Auto rows hold the logo, the title and the four paragraphs in that order; the
            // final star row takes the remaining height for the Accept button.
            bgrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            bgrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            bgrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            bgrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            bgrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            bgrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            bgrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            bgrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // This Children.Add overload takes column then row, so every view goes in column 0, in
            // rows 0 to 6.
            bgrid.Children.Add(smwlogo_img, 0, 0);
            bgrid.Children.Add(eulatitlelbl, 0, 1);
            bgrid.Children.Add(eulatextlbl, 0, 2);
            bgrid.Children.Add(eulatextlbl2, 0, 3);
            bgrid.Children.Add(eulatextlbl3, 0, 4);
            bgrid.Children.Add(eulatextlbl4, 0, 5);
            bgrid.Children.Add(acceptbutton, 0, 6);

            // On iOS the logo's top margin grows from the 5 set in its initializer to 30; other
            // platforms keep the original margin.
            if (Device.OS == TargetPlatform.iOS)
            {
                smwlogo_img.Margin = new Thickness(5, 30, 5, 5);
            }
            eulatextlbl.Margin = new Thickness(5, 5, 5, 5);
            eulatextlbl2.Margin = new Thickness(5, 5, 5, 5);
            eulatextlbl3.Margin = new Thickness(5, 5, 5, 5);
            eulatextlbl4.Margin = new Thickness(5, 5, 5, 5);
            acceptbutton.Margin = new Thickness(5, 5, 8, 5);
            // Only Android gives the Accept button a background colour, with alpha 0.5 for half
            // transparency.
            if (Device.OS == TargetPlatform.Android)
            {
                acceptbutton.BackgroundColor = new Color(44, 229, 44, 0.5);
            }
            //Background
            absoluteLayout.Children.Add(background_img);

            // The frame is added after the background image, so it is drawn on top; swapping the
            // two adds would hide the text behind the image.
            absoluteLayout.Children.Add(contentFrame);

            var scrollViewlayout = new ScrollView
            {
                Content = absoluteLayout
            };

            Content = scrollViewlayout;
        }
        async void acceptClicked(object sender, EventArgs args)
        {
            // The stored value is App.GlobalParameters.Version, which ties the acceptance to the
            // app version running at that moment.
            var appver = App.GlobalParameters.Version;

            // Properties is a dictionary whose Add throws on an existing key, so an earlier entry
            // is removed first; in both branches the key ends up holding the current version.
            if (Application.Current.Properties.ContainsKey("AcceptedTerms"))
            {
                Application.Current.Properties.Remove("AcceptedTerms");
                Application.Current.Properties.Add("AcceptedTerms", appver);
            }
            else
            {
                Application.Current.Properties.Add("AcceptedTerms", appver);
            }
            // The entry is written before the page is popped, so it is already present when the
            // page underneath regains focus.
            await Navigation.PopModalAsync();
        }
        void cancelClicked(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Returning false marks the back press as not handled, so the platform's default back
        /// navigation still runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
