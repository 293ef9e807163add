/*
 * Loads the media shown in the about-us slider, mapping each row of the AboutUsMedia table onto an
 * entity, in Id order.
 */
using System.Collections.Generic;
using Core.Enums;
using Core.Extension.Mapping;

namespace Core.Entities
{
    // the about-us slider's media
    public class AboutUsMedia
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public MediaType MediaType { get; set; }
        public string Link { get; set; }

        public static List<AboutUsMedia> GetListForAboutUsSlider()
        {
            return Sql.Query<AboutUsMedia>("SELECT * FROM AboutUsMedia ORDER BY Id");
        }
    }
}
