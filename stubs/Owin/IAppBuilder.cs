// Stand-in for the Owin package, which NuGet does not serve here: only the IAppBuilder type that Startup.cs takes.
namespace Owin
{
    /// <summary>
    /// Empty in this stub, while the Owin IAppBuilder declares Use, New, Build and Properties.
    /// </summary>
    public interface IAppBuilder
    {
    }
}
