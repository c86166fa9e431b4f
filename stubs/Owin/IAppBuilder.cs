// Stand-in for the Owin package, which is not served here: only the type that
// App_Start/Startup1.cs names. Nothing calls Startup1; the app is hosted through Global.asax.
namespace Owin
{
    public interface IAppBuilder
    {
    }
}
