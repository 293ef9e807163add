/*
 * Reads the branches of one brand in Id order, or a single branch by its id.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Extension.Mapping;

namespace Core.Entities
{
    public class Branch
    {
        public long Id { get; set; }
        public long BrandId { get; set; }
        public string Title { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }

        public static List<Branch> GetList(long brandId)
        {
            return Sql.Query<Branch>("SELECT * FROM Branch WHERE BrandId = @p0 ORDER BY Id", brandId);
        }

        public static Branch Get(long id)
        {
            // FirstOrDefault makes an unknown id return null instead of throwing, so callers must
            // check for null.
            return Sql.Query<Branch>("SELECT * FROM Branch WHERE Id = @p0", id).FirstOrDefault();
        }
    }
}
