/*
 * Stores the home page slider's media and reads it back in Id order. Insert returns the new row's
 * id from Sql.Execute, and that id is what Get and Delete take.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Enums;
using Core.Extension.Mapping;

namespace Core.Entities
{
    // the home page slider's media: a file under Media/ (Name) or a video's address (Link)
    public class Media
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string OriginalName { get; set; }
        public MediaType MediaType { get; set; }
        public string Link { get; set; }
        public string VideoThumbnail { get; set; }

        public static List<Media> GetListForIndexSlider()
        {
            return Sql.Query<Media>("SELECT * FROM Media ORDER BY Id");
        }

        public static long Insert(Media media)
        {
            // MediaType is written as its int value, which Sql.Query turns back into the enum.
            // VideoThumbnail is not part of this INSERT.
            return Sql.Execute("INSERT INTO Media (Name, OriginalName, MediaType, Link) VALUES (@p0, @p1, @p2, @p3)", media.Name, media.OriginalName, (int)media.MediaType, media.Link);
        }

        public static Media Get(long id)
        {
            return Sql.Query<Media>("SELECT * FROM Media WHERE Id = @p0", id).FirstOrDefault();
        }

        public static void Delete(long id)
        {
            // Removes only the database row; no file is touched here.
            Sql.Execute("DELETE FROM Media WHERE Id = @p0", id);
        }
    }
}
