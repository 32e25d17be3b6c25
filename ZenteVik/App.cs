using Xamarin.Forms;

namespace ZenteVik
{
    /// <summary>
    /// Root application; its only job is to install the single page, so every screen change happens
    /// inside MainPage.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
