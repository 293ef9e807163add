/*
 * Builds the About Us page: it loads the page content, the footer, at most five slider media items
 * and the brand list, then passes them to the default view through ViewBag with fixed heading text
 * and a back link.
 */
using Core.Entities;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Fenlebex.Controllers
{
    public class AboutUsController : Controller
    {
        // GET: AboutUs
        public ActionResult Index()
        {
            Page item = Page.GetAboutUs();
            Page footer = Page.GetFooter();
            var media = Core.Entities.AboutUsMedia.GetListForAboutUsSlider().Take(5).ToList();
            var brands = Brand.GetList(0L, 0, 0);
            // The back link is the referring page, or Home's Index when the referrer is absent or
            // empty.
            string backUrl = Request.UrlReferrer == null || string.IsNullOrEmpty(Request.UrlReferrer.ToString()) ? Url.Action("Index", "Home") : Request.UrlReferrer.ToString();

            ViewBag.elHeading = "Discover";
            ViewBag.elSub = "our story";
            ViewBag.page = item;
            ViewBag.media = media;
            ViewBag.footer = footer;
            ViewBag.brands = brands;
            ViewBag.backUrl = backUrl;
            return View();
        }
    }
}
