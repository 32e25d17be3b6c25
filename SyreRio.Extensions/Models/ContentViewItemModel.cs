/*
 * Reusable Xamarin.Forms view bound to its own view model, showing a StackLayout that fills the
 * available space. Index and Name are freely settable tags with no use in this class.
 */
namespace SyreRio.Extensions.Models
{
    using System;
    using Xamarin.Forms;

    using SyreRio.Extensions.Interface;

    public class ContentViewItemModel<TViewModel> : ContentView where TViewModel : IViewModel, new()
    {
        public TViewModel ViewModel { get; private set; }

        /// <summary>
        /// Init puts the first StackLayout into Content, so assigning a new one later does not
        /// change what is shown.
        /// </summary>
        public StackLayout BaseLayout { get; set; }

        public int? Index { get; set; } = null;

        public string Name { get; set; }

        public ContentViewItemModel(TViewModel viewModel)
        {
            this.ViewModel = viewModel;
            this.BaseLayout = new StackLayout();
            this.Init();
        }

        public ContentViewItemModel()
        {
            this.ViewModel = new TViewModel();
            this.BaseLayout = new StackLayout();
            this.Init();
        }

        private void Init()
        {
            this.BindingContext = this.ViewModel;
            this.Content = this.BaseLayout;
            this.BaseLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            this.BaseLayout.VerticalOptions = LayoutOptions.FillAndExpand;
        }
    }
}
