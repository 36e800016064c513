/*
 * Exposes one shared StringLibrary instance through an instance property, so XAML can reach the
 * localized strings through a resource object.
 */
namespace SYSlog.Localization
{
    public class LocalizedStrings
    {
        private static StringLibrary _StringLibrary = new StringLibrary();
        public StringLibrary StringLibrary
        {
            get { return _StringLibrary; }
        }
    }
}
