/*
 * Serves the brand listing and a single brand's details page, each loading page and footer records
 * and passing them, with brand data and a back link, to the view through ViewBag. Details takes
 * the brand id from the route value "id", falls back to the "brandId" cookie, and otherwise uses
 * "0". If no brand is found for that id, the request ends in a 404.
 */
using Core.Entities;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Fenlebex.Controllers
{
    public class BrandsController : Controller
    {
        // GET: Brands
        public ActionResult Index()
        {
            // lists
            List<Brand> brands = Core.Entities.Brand.GetList();

            // pages
            Core.Entities.Page page = Core.Entities.Page.GetBrands();
            Core.Entities.Page footer = Core.Entities.Page.GetFooter();

            // back url
            string backUrl = Request.UrlReferrer == null || string.IsNullOrEmpty(Request.UrlReferrer.ToString()) ? Url.Action("Index", "Home") : Request.UrlReferrer.ToString();

            // headings
            ViewBag.elHeading = "Cuisines";
            ViewBag.elSub = "of the world";

            // page model
            ViewBag.brands = brands;
            ViewBag.page = page;
            ViewBag.footer = footer;

            // back url
            ViewBag.backUrl = backUrl;

            return View();
        }

        // GET: Brands/Details/5
        public ActionResult Details(string name)
        {
            string brandId = "0";

            if (RouteData.Values["id"] != null)
            {
                brandId = RouteData.Values["id"].ToString();
            }
            else if (Request.Cookies["brandId"] != null)
            {
                brandId = Request.Cookies["brandId"].Value;
            }

            long id;
            // TryParse sets id to 0 when the text is not a valid long, so a cookie value such as
            // "abc" is looked up as id 0.
            long.TryParse(brandId, out id);

            // lists
            List<Brand> allBrands = Core.Entities.Brand.GetList();
            List<Branch> branches = Core.Entities.Branch.GetList(id);

            Brand brand = Core.Entities.Brand.Get(id);
            // A missing brand returns 404 before the footer and page records are loaded.
            if (brand == null)
                return HttpNotFound();

            // pages
            Core.Entities.Page footer = Core.Entities.Page.GetFooter();
            // The back link built below falls back to the brands index rather than to home.
            Core.Entities.Page page = Core.Entities.Page.GetBrands();

            // back url
            string backUrl = Request.UrlReferrer == null || string.IsNullOrEmpty(Request.UrlReferrer.ToString()) ? Url.Action("Index", "Brands") : Request.UrlReferrer.ToString();

            // page model
            ViewBag.brands = allBrands;
            ViewBag.brand = brand;
            ViewBag.branches = branches;
            ViewBag.footer = footer;
            ViewBag.page = page;

            // back url
            ViewBag.backUrl = backUrl;

            return View();
        }
    }
}
