namespace SyreRio.Extensions.Interface
{
    using Xamarin.Forms;

    /// <summary>
    /// Interface IBaseView
    /// </summary>
    public interface IBaseView
        <TViewModel, TLayout>
    {
        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>The view model.</value>
        TViewModel ViewModel { get; }

        /// <summary>
        /// Gets the base layout.
        /// </summary>
        /// <value>The base layout.</value>
        TLayout BaseLayout { get; }
    }
}
