/*
 * Serves the home page, a single branch as JSON, and an extended brand and branch detail page.
 * Each action gathers data from static entity methods and passes it on through ViewBag or a JSON
 * object. Brand and branch ids from the request go straight into the Get lookups.
 */
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Core.Entities;

namespace Fenlebex.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            var page = Page.GetIndex();
            var footer = Page.GetFooter();
            var medias = Media.GetListForIndexSlider();
            // Brands are sorted by title here, while the gallery uses the list in the order it is
            // returned.
            var brands = Brand.GetList().OrderBy(x => x.Title).ToList();
            var news = News.GetList(0, 0, 3, true);
            var awards = Award.GetList(0, 8);
            // Keeps at most the first 15 feed items, and Skip(0) leaves the order unchanged.
            var feed = Instagram.GetList().Skip(0).Take(15).ToList();

            ViewBag.page = page;
            ViewBag.footer = footer;
            ViewBag.brands = brands;
            ViewBag.news = news;
            ViewBag.awards = awards;
            ViewBag.feed = feed;
            ViewBag.media = medias;
            return View();
        }

        public JsonResult getBranchDetails(long branchId)
        {
            Branch branch = Branch.Get(branchId);
            // AllowGet lets GET requests receive this JSON, which MVC otherwise refuses, and the
            // result is wrapped under a branch property.
            return Json( new { branch = branch }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult DetailsExtended(long brandId, long branchId)
        {
            var brands = Brand.GetList();
            var brand = Brand.Get(brandId);
            var branch = Branch.Get(branchId);
            var footer = Page.GetFooter();
            Page page = Page.GetBrands();
            // With no usable referrer, the back link points to the Brands Details page for the
            // requested brand id.
            var backUrl = (Request.UrlReferrer == null || string.IsNullOrEmpty(Request.UrlReferrer.ToString()))
                                                    ? Url.Action("Details", "Brands", new { id = brandId })
                                                    : Request.UrlReferrer.ToString();

            ViewBag.brands = brands;
            ViewBag.brand = brand;
            ViewBag.branch = branch;
            ViewBag.footer = footer;
            ViewBag.page = page;
            ViewBag.backUrl = backUrl;
            return View();
        }
    }
}
