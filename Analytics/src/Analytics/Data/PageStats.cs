/*
 * Plain data holder for a page's hit count, locale, title, rating and description, with each
 * property backed by a private field and set without checks.
 */
namespace Analytics.Data
{
    public class PageStats
    {
        private int hits;
        private string locale;
        private string title;
        private double rating;
        private string description;

        public int Hits { get { return hits; } set { hits = value; } }
        public string Locale { get { return locale; } set { locale = value; } }
        public string Title { get { return title; } set { title = value; } }
        public double Rating { get { return rating; } set { rating = value; } }
        public string Description { get { return description; } set { description = value; } }
    }
}
