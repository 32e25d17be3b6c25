namespace SyreRio.Extensions.Interface
{
    /// <summary>
    /// Interface IViewModel: marks a class that a base page, cell or content view creates and binds as its view model.
    /// </summary>
    public interface IViewModel
    {
    }
}
