/*
 * Receives uploaded media through MVC actions and stores each file under ~/Media with a fresh GUID
 * name that keeps the original extension. It answers with JSON, or with a partial view, holding a
 * public URL built from the MediaUrl app setting. SoloUpload and AppFormUpload differ only in
 * which extensions they accept, and both may record a Media row whose id the client later passes
 * to Delete. AddVideoByURL records a linked video without any file and derives a YouTube thumbnail
 * address from the link's v= parameter.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Core.Entities;
using System.Configuration;
using Core.Enums;
using System.IO.Compression;

namespace Fenlebex.Controllers
{
    public class ImageController : Controller
    {
        /// <summary>
        /// SoloUpload accepts these together with VideoExtensions, while EditorUpload accepts only
        /// these; both compare ignoring case.
        /// </summary>
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".webp" };
        private static readonly string[] VideoExtensions = { ".mp4", ".webm", ".ogg" };

        public ActionResult SoloUpload(HttpPostedFileBase file, bool addToBase = false, MediaType mediaType = MediaType.Image)
        {
            if (file != null)
            {
                var name = Path.GetFileName(file.FileName);
                var ext = Path.GetExtension(name);
                if (!ImageExtensions.Concat(VideoExtensions).Contains(ext, StringComparer.OrdinalIgnoreCase))
                    return Json(new { success = false, message = "Wrong file extension!"}, JsonRequestBehavior.AllowGet);

                // A GUID name keeps uploads that share an original name from overwriting each
                // other; the original name is only returned and stored as OriginalName.
                var newName = Guid.NewGuid() + ext;

                file.SaveAs(Server.MapPath("~/Media/" + newName));

                long id = 0;

                // Videos always get a Media row, but images get one only when addToBase is set;
                // otherwise id stays 0 in the response.
                if (addToBase || mediaType == MediaType.Video)
                {
                    id = Core.Entities.Media.Insert(new Core.Entities.Media { Name = newName, 
                                                                              OriginalName = name,
                                                                              MediaType = mediaType});
                }
                string vidType = "";
                // The MIME type comes from the extension, so "clip.mp4" gives "video/mp4".
                if (mediaType == MediaType.Video) vidType = "video/" + Path.GetExtension(name).Replace(".", "");

                return Json(new { success = true, imgName = newName, imgPath = ConfigurationManager.AppSettings["MediaUrl"] + newName, original = name, vidType = vidType, id = id }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { success = false }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult AppFormUpload(HttpPostedFileBase file, bool addToBase = false, MediaType mediaType = MediaType.Image)
        {
            if (file != null)
            {
                var name = Path.GetFileName(file.FileName);
                var ext = Path.GetExtension(name);
                // This is an exact, case-sensitive match, so "form.PDF" is rejected.
                if (ext != ".pdf")
                    return Json(new { success = false, message = "Wrong file extension!"}, JsonRequestBehavior.AllowGet);

                var newName = Guid.NewGuid() + ext;

                file.SaveAs(Server.MapPath("~/Media/" + newName));

                long id = 0;

                if (addToBase || mediaType == MediaType.Video)
                {
                    id = Core.Entities.Media.Insert(new Core.Entities.Media
                    {
                        Name = newName,
                        OriginalName = name,
                        MediaType = mediaType
                    });
                }
                string vidType = "";
                if (mediaType == MediaType.Video) vidType = "video/" + Path.GetExtension(name).Replace(".", "");

                return Json(new { success = true, imgName = newName, imgPath = ConfigurationManager.AppSettings["MediaUrl"] + newName, original = name, vidType = vidType, id = id }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { success = false }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult EditorUpload(int CKEditorFuncNum, HttpPostedFileBase upload)
        {
            if (upload != null)
            {
                var ext = Path.GetExtension(Path.GetFileName(upload.FileName));
                // Editor uploads accept images only, and a rejected or missing file gets an empty
                // body instead of JSON.
                if (!ImageExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase))
                    return new EmptyResult();

                var newName = Guid.NewGuid() + ext;

                upload.SaveAs(Server.MapPath("~/Media/" + newName));

                ViewBag.imageUrl = ConfigurationManager.AppSettings["MediaUrl"] + newName;
                // The partial view uses this number to hand imageUrl back to the editor's
                // callback.
                ViewBag.funcNum = CKEditorFuncNum;

                return PartialView("~/Views/Partials/_EditorImage.cshtml");
            }

            return new EmptyResult();
        }

        [HttpPost]
        public ActionResult Delete(long id)
        {
            var media = Core.Entities.Media.Get(id);

            // A failure to remove the file is swallowed so the Media row below is still deleted.
            try
            {
                System.IO.File.Delete(Server.MapPath("~/Media/" + media.Name));
            }
            catch { }

            Core.Entities.Media.Delete(id);

            return new EmptyResult();
        }

        [HttpPost]
        public ActionResult AddVideoByURL(string url)
        {
            Core.Entities.Media media = new Core.Entities.Media();
            media.Link = url;
            media.MediaType = MediaType.Video;
            long id = Core.Entities.Media.Insert(media);

            string template = "https://img.youtube.com/vi/{0}/0.jpg";
            string videoId = url.Substring(url.IndexOf("v=") + 2);
            if (videoId.Contains("&"))
            {
                videoId = videoId.Substring(0, videoId.IndexOf("&"));
            }
            // The thumbnail is set on the in-memory object after Insert and is returned to the
            // client as imgUrl.
            media.VideoThumbnail = string.Format(template, videoId);
        
            return Json(new { success = true, id = id, url = url, imgUrl = media.VideoThumbnail});
        }
    }
}
