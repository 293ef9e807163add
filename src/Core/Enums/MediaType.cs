/*
 * Kinds of slider media, stored in the database as their int values: Image 0, Video 1.
 */
namespace Core.Enums
{
    public enum MediaType
    {
        Image,
        Video
    }
}
