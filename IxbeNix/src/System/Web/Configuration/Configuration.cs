/*
 * Declares an empty internal Configuration class with only a parameterless constructor.
 */
namespace System.Web.Configuration
{
    internal class Configuration
    {
        public Configuration()
        {
        }
    }
}
