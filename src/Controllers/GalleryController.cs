/*
 * Builds the gallery page by loading its page content, footer, brands and feed through static
 * entity lookups, choosing a back link, and passing all of it to the view through ViewBag.
 */
using System.Web;
using System.Web.Mvc;
using Core.Entities;

namespace Fenlebex.Controllers
{
    public class GalleryController : Controller
    {
        public ActionResult Index()
        {
            var page = Page.GetGallery();
            var footer = Page.GetFooter();
            var brands = Brand.GetList();
            var feed = Instagram.GetList();
            // With no referrer header, or an empty one, the back link falls back to the home
            // page's Index action.
            var backUrl = (Request.UrlReferrer == null || string.IsNullOrEmpty(Request.UrlReferrer.ToString()))
                ? Url.Action("Index", "Home")
                : Request.UrlReferrer.ToString();
            ViewBag.elHeading = "Entice";
            ViewBag.elSub = "your senses";
            ViewBag.page = page;
            ViewBag.footer = footer;
            ViewBag.brands = brands;
            ViewBag.backUrl = backUrl;
            ViewBag.feed = feed;
            return View();
        }
    }
}
