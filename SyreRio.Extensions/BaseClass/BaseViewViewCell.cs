/*
 * Wraps a layout view as a list cell: either constructor stores the layout in BaseLayout, and Init
 * makes it the cell's View, so subclasses place their content in BaseLayout.
 */
namespace SyreRio.Extensions.BaseClass
{
    using System;

    using Xamarin.Forms;

    using SyreRio.Extensions.Interface;

    /// <summary>
    /// Class BaseViewViewCell.
    /// </summary>
    /// <typeparam name="TLayout">The type of the t layout.</typeparam>
    public abstract class BaseViewViewCell<TLayout>
        : ViewCell
        where TLayout : View
    {
        /// <summary>
        /// Gets the base layout.
        /// </summary>
        /// <value>The base layout.</value>
        public TLayout BaseLayout { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseViewViewCell{TLayout}" /> class.
        /// </summary>
        protected BaseViewViewCell()
        {
            // TLayout has no new() constraint, so a layout type without a public parameterless
            // constructor fails here at runtime with MissingMethodException instead of at compile
            // time.
            BaseLayout = Activator.CreateInstance<TLayout>();

            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseViewViewCell{TLayout}" /> class.
        /// </summary>
        /// <param name="layout"></param>
        protected BaseViewViewCell(TLayout layout)
        {
            BaseLayout = layout;

            Init();
        }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        private void Init()
        {
            View = BaseLayout;
        }
    }
}
