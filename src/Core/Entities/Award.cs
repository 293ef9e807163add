/*
 * Reads awards in Id order, either all of them or a window given by start and count.
 */
using System.Collections.Generic;
using Core.Extension.Mapping;

namespace Core.Entities
{
    public class Award
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }

        // count 0 = no limit
        public static List<Award> GetList(int start = 0, int count = 0)
        {
            // nullif turns a count of 0 into NULL and ifnull turns that into -1, which SQLite
            // reads as no limit; e.g. start 0, count 8 gives the first eight awards, while start
            // 8, count 0 gives all the rest.
            return Sql.Query<Award>("SELECT * FROM Award ORDER BY Id LIMIT ifnull(nullif(@p1, 0), -1) OFFSET @p0", start, count);
        }
    }
}
