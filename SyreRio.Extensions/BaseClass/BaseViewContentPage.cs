/*
 * Base for a Xamarin.Forms page that pairs a view model with a root layout. Each constructor fills
 * in whichever of the two it was not given. Init then binds the page to the view model and shows
 * the layout as the page's full-size content.
 */
using System;
using Xamarin.Forms;
using SyreRio.Extensions.Interface;

namespace SyreRio.Extensions.BaseClass
{
    public abstract class BaseViewContentPage<TViewModel, TLayout> : ContentPage, IBaseView<TViewModel, TLayout>
        where TViewModel : IViewModel, new()
        where TLayout : View
    {
        public TViewModel ViewModel { get; private set; }

        public TLayout BaseLayout { get; private set; }

        protected BaseViewContentPage()
        {
            this.ViewModel = new TViewModel();
            // Activator.CreateInstance needs TLayout to have a public parameterless constructor,
            // and throws otherwise.
            this.BaseLayout = Activator.CreateInstance<TLayout>();
            this.Init();
        }

        protected BaseViewContentPage(TViewModel value)
        {
            this.ViewModel = value;
            this.BaseLayout = Activator.CreateInstance<TLayout>();
            this.Init();
        }

        protected BaseViewContentPage(TViewModel viewModel, TLayout layout)
        {
            this.ViewModel = viewModel;
            this.BaseLayout = layout;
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
