/*
 * Keeps the Instagram feed in its own table. GetList reads it back in Id order, so the order in
 * which posts are inserted is the order in which they are listed. DeleteAll and Insert let the
 * whole table be replaced.
 */
using System.Collections.Generic;
using Core.Extension.Mapping;

namespace Core.Entities
{
    // a post of the Instagram feed, in the feed's order
    public class Instagram
    {
        public long Id { get; set; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public string ImgLink { get; set; }
        public string Link { get; set; }
        public bool IsVideo { get; set; }

        public static List<Instagram> GetList()
        {
            return Sql.Query<Instagram>("SELECT * FROM Instagram ORDER BY Id");
        }

        public static void DeleteAll()
        {
            Sql.Execute("DELETE FROM Instagram");
        }

        public static void Insert(Instagram item)
        {
            // Id is not inserted, so the database assigns it; Sql.Execute returns the new row id,
            // but this method does not use it.
            Sql.Execute("INSERT INTO Instagram (Caption, Text, ImgLink, Link, IsVideo) VALUES (@p0, @p1, @p2, @p3, @p4)", item.Caption, item.Text, item.ImgLink, item.Link, item.IsVideo);
        }
    }
}
