/*
 * Queries news items: filtered newest-first lists, whether any earlier year has news, and the
 * items just before and after a given date for previous/next links. Dates are compared through
 * SQLite's datetime(), and years through strftime('%Y') turned into a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Extension.Mapping;

namespace Core.Entities
{
    public class News
    {
        public long Id { get; set; }
        public long TopicId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime PublishDate { get; set; }
        public bool ShowOnHomePage { get; set; }

        // newest first; year 0 = every year, topicId 0 = every topic, count 0 = no limit
        public static List<News> GetList(int year = 0, long topicId = 0, int count = 0, bool onHomePage = false)
        {
            // Arguments bind in order as @p0 year, @p1 topicId, @p2 onHomePage, @p3 count. '@p0 IN
            // (0, year)' passes when year is 0 or matches, and the + 0 turns strftime's text into
            // a number; e.g. year 2024 with topicId 0 keeps every 2024 item of every topic. When
            // onHomePage is false (@p2 = 0), every item passes.
            return Sql.Query<News>("SELECT * FROM News WHERE @p0 IN (0, strftime('%Y', PublishDate) + 0) AND @p1 IN (0, TopicId) AND (@p2 = 0 OR ShowOnHomePage)"
                                   + " ORDER BY datetime(PublishDate) DESC LIMIT ifnull(nullif(@p3, 0), -1)", year, topicId, onHomePage, count);
        }

        // some news was published before that year
        public static bool MoreNewsExist(int year)
        {
            // One Id row is enough to prove existence; the other properties stay at their
            // defaults.
            return Sql.Query<News>("SELECT Id FROM News WHERE strftime('%Y', PublishDate) + 0 < @p0 LIMIT 1", year).Any();
        }

        public static News Get(long id)
        {
            return Sql.Query<News>("SELECT * FROM News WHERE Id = @p0", id).FirstOrDefault();
        }

        public static News GetPreviousOne(DateTime date)
        {
            // Strictly earlier, so the result is the nearest older item, or null when none is
            // older; an item with exactly the same PublishDate is found neither here nor by
            // GetNextOne.
            return Sql.Query<News>("SELECT * FROM News WHERE datetime(PublishDate) < datetime(@p0) ORDER BY datetime(PublishDate) DESC LIMIT 1", date).FirstOrDefault();
        }

        public static News GetNextOne(DateTime date)
        {
            // Ascending order with a strict '>' gives the nearest newer item, or null for the
            // newest.
            return Sql.Query<News>("SELECT * FROM News WHERE datetime(PublishDate) > datetime(@p0) ORDER BY datetime(PublishDate) LIMIT 1", date).FirstOrDefault();
        }
    }
}
