/*
 * Builds a tab-style page: a vertical stack with a header area, a switchable middle area and a
 * footer area, where the middle area is a horizontal row of buttons above a value area. Each
 * constructor creates every layout and then calls Init, which nests them and binds the view model.
 * AddPage records a page and adds a button whose command swaps that page into the value area, so
 * the value area stays empty until a button is pressed.
 */
namespace SyreRio.Extensions.BaseClass
{
    using System;
    using System.Collections.Generic;

    using Xamarin.Forms;

    using SyreRio.Extensions.Interface;
    using SyreRio.Extensions.Models;

    /// <summary>
    /// Class BaseViewTabbedPage.
    /// </summary>
    public abstract class BaseViewTabbedPage<TViewModel>
        : ContentPage
        where TViewModel: IViewModel, new()
    {
        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public TViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gets the pages.
        /// </summary>
        /// <value>The pages.</value>
        public List<object> Pages { get; private set; }

        /// <summary>
        /// Gets or sets the base layout page.
        /// </summary>
        /// <value>The base layout page.</value>
        public StackLayout BaseLayoutPage { get; set; }

        /// <summary>
        /// Gets or sets the base layout page buttons.
        /// </summary>
        /// <value>The base layout page buttons.</value>
        public StackLayout BaseLayoutPageButtons { get; set; }

        /// <summary>
        /// Gets or sets the base layout page value.
        /// </summary>
        /// <value>The base layout page value.</value>
        public StackLayout BaseLayoutPageValue
        {
            // Init adds only the layout held here at construction to BaseLayoutPage; a layout
            // assigned later is not attached, yet button commands read this property when clicked
            // and would fill that unattached layout.
            get; set;
        }

        /// <summary>
        /// Gets the base layout before pages.
        /// </summary>
        /// <value>The base layout before pages.</value>
        public StackLayout BaseLayoutBeforePages { get; private set; }

        /// <summary>
        /// Gets the base layout after pages.
        /// </summary>
        /// <value>The base layout after pages.</value>
        public StackLayout BaseLayoutAfterPages { get; private set; }

        /// <summary>
        /// Gets the base layout.
        /// </summary>
        /// <value>The base layout.</value>
        public StackLayout BaseLayout { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseViewTabbedPage{TViewModel}" /> class.
        /// </summary>
        protected BaseViewTabbedPage()
        {
            ViewModel = new TViewModel();

            // Every layout must exist before Init runs, because Init adds them to one another.
            BaseLayoutBeforePages = new StackLayout();
            BaseLayoutAfterPages = new StackLayout();
            BaseLayout = new StackLayout();
            BaseLayoutPage = new StackLayout();

            Pages = new List<object>();

            BaseLayoutPageButtons = new StackLayout();
            BaseLayoutPageValue = new StackLayout();

            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseViewTabbedPage{TViewModel}" /> class.
        /// </summary>
        protected BaseViewTabbedPage(TViewModel value)
        {
            ViewModel = value;

            BaseLayoutBeforePages = new StackLayout();
            BaseLayoutAfterPages = new StackLayout();
            BaseLayout = new StackLayout();
            BaseLayoutPage = new StackLayout();

            Pages = new List<object>();

            BaseLayoutPageButtons = new StackLayout();
            BaseLayoutPageValue = new StackLayout();

            Init();
        }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        private void Init()
        {
            BindingContext = ViewModel;

            Content = BaseLayout;

            // The order of these three adds fixes the vertical order: before-page items on top,
            // the tab area in the middle, after-page items at the bottom.
            BaseLayout.Children.Add(BaseLayoutBeforePages);

            BaseLayout.Children.Add(BaseLayoutPage);

            BaseLayout.Children.Add(BaseLayoutAfterPages);

            // Buttons sit side by side in one row, and the value area added after them sits below.
            BaseLayoutPageButtons.Orientation = StackOrientation.Horizontal;
            BaseLayoutPageButtons.HorizontalOptions = LayoutOptions.CenterAndExpand;

            BaseLayoutPage.Children.Add(BaseLayoutPageButtons);

            BaseLayoutPage.Children.Add(BaseLayoutPageValue);
        }

        /// <summary>
        /// Adds the page.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value">The value.</param>
        public void AddPage<T>(ContentViewItemModel<T> value)
            where T : IViewModel, new()
        {
            // With an index, the page and its button go to the same position in Pages and in the
            // button row, keeping both lists aligned. For example, with pages A and B, Index 1
            // places the new page between them in both. An index greater than the current count
            // makes List.Insert throw ArgumentOutOfRangeException.
            if (value.Index.HasValue)
            {
                Pages.Insert(value.Index.Value, value);

                // Buttons inserted by index are bold with font size 18, while appended buttons
                // keep the default font settings.
                BaseLayoutPageButtons.Children.Insert(
                    value.Index.Value,
                    new Button
                    {
                        Text = value.Name,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        FontAttributes = FontAttributes.Bold,
                        FontSize = 18,
                        Command =  new Command(()=>
                        {
                            // Clearing first leaves only the chosen page in the value area;
                            // pressing the same button again just re-adds it.
                            BaseLayoutPageValue.Children.Clear();

                            BaseLayoutPageValue.Children.Add(value);
                        })
                    });
            }
            else
            {
                // Without an index the page is appended, and adding the same item twice gives two
                // buttons that show the same page.
                Pages.Add(value);
                
                BaseLayoutPageButtons.Children.Add(
                    new Button
                    {
                        Text = value.Name,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Command = new Command(() =>
                        {
                            BaseLayoutPageValue.Children.Clear();

                            BaseLayoutPageValue.Children.Add(value);
                        })
                    });
            }

            // Once any page exists, this replaces the CenterAndExpand set in Init, so the row
            // stretches across the width.
            BaseLayoutPageButtons.HorizontalOptions = LayoutOptions.FillAndExpand;
        }

        /// <summary>
        /// adds the item to base layout before page.
        /// </summary>
        /// <param name="value">The value.</param>
        public void AddItemToBaseLayoutBeforePage(View value)
        {
            // Views appear above the tab area in the order they are added.
            BaseLayoutBeforePages.Children.Add(value);
        }

        /// <summary>
        /// Adds the item to base layout after page.
        /// </summary>
        /// <param name="value">The value.</param>
        public void AddItemToBaseLayoutAfterPage(View value)
        {
            // Views appear below the tab area in the order they are added.
            BaseLayoutAfterPages.Children.Add(value);
        }
    }
}
