/*
 * Reads brands in Id order, optionally leaving one brand out and taking a window, or reads a
 * single brand by id.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Extension.Mapping;

namespace Core.Entities
{
    public class Brand
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }

        // count 0 = no limit; exceptId = a brand to leave out
        public static List<Brand> GetList(long exceptId = 0, int start = 0, int count = 0)
        {
            // With exceptId 0 the filter Id <> 0 drops only a row whose Id is 0; count 0 becomes
            // LIMIT -1, so every remaining brand is returned.
            return Sql.Query<Brand>("SELECT * FROM Brand WHERE Id <> @p0 ORDER BY Id LIMIT ifnull(nullif(@p2, 0), -1) OFFSET @p1", exceptId, start, count);
        }

        public static Brand Get(long id)
        {
            // An unknown id gives null.
            return Sql.Query<Brand>("SELECT * FROM Brand WHERE Id = @p0", id).FirstOrDefault();
        }
    }
}
