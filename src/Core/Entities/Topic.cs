/*
 * Reads every news topic in Id order; News rows point at a topic through TopicId.
 */
using System.Collections.Generic;
using Core.Extension.Mapping;

namespace Core.Entities
{
    public class Topic
    {
        public long Id { get; set; }
        public string Title { get; set; }

        public static List<Topic> GetList()
        {
            return Sql.Query<Topic>("SELECT * FROM Topic ORDER BY Id");
        }
    }
}
