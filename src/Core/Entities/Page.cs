/*
 * Loads one page's editable content by its fixed row name. Each GetX method supplies its own name,
 * so callers cannot ask for an arbitrary one. An unknown name gives null.
 */
using System.Linq;
using Core.Extension.Mapping;

namespace Core.Entities
{
    public class Page
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Email1 { get; set; }
        public string Email2 { get; set; }
        public string Email3 { get; set; }

        public static Page GetIndex() { return Get("Index"); }
        public static Page GetAboutUs() { return Get("AboutUs"); }
        public static Page GetAwards() { return Get("Awards"); }
        public static Page GetBrands() { return Get("Brands"); }
        public static Page GetGallery() { return Get("Gallery"); }
        public static Page GetNews() { return Get("News"); }
        public static Page GetInquire() { return Get("Inquire"); }
        public static Page GetFooter() { return Get("Footer"); }

        private static Page Get(string name)
        {
            // Name is used only to filter: Page has no Name property, so the mapper skips that
            // column.
            return Sql.Query<Page>("SELECT * FROM Page WHERE Name = @p0", name).FirstOrDefault();
        }
    }
}
