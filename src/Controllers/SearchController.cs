/*
 * Renders the search view, handing the raw query, index and footer pages, brand list and a back
 * link to it through ViewBag.
 */
using System.Web.Mvc;
using Core.Entities;

namespace Fenlebex.Controllers
{
    public class SearchController : Controller
    {
        public ActionResult Index(string query)
        {
            Page pageIndex = Page.GetIndex();
            Page pageFooter = Page.GetFooter();

            var brands = Brand.GetList(0, 0, 0);

            // Falls back to the Home Index URL when there is no referrer or it is empty, so the
            // back link always has a target.
            var backUrl = Request.UrlReferrer == null || string.IsNullOrEmpty(Request.UrlReferrer.ToString()) ? Url.Action("Index", "Home") : Request.UrlReferrer.ToString();

            ViewBag.query = query;

            ViewBag.page = pageIndex;
            ViewBag.footer = pageFooter;
            ViewBag.brands = brands;
            ViewBag.backUrl = backUrl;

            return View();
        }
    }
}
