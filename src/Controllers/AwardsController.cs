/*
 * Builds the awards page by loading the awards page record, the footer, the award list and the
 * brand list, then passing them to the view through ViewBag with a fixed heading pair. The back
 * link is the referring URL when the request has a non-empty one, otherwise the home page index.
 */
using Core.Entities;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Routing;

namespace Fenlebex.Controllers
{
    public class AwardsController : Controller
    {
        // GET: Awards
        public ActionResult Index()
        {
            // pages
            Core.Entities.Page page = Core.Entities.Page.GetAwards();
            Core.Entities.Page footer = Core.Entities.Page.GetFooter();

            // lists
            List<Award> awards = Core.Entities.Award.GetList();
            List<Brand> brands = Core.Entities.Brand.GetList();

            // back url
            string backUrl = Request.UrlReferrer == null || string.IsNullOrEmpty(Request.UrlReferrer.ToString()) ? Url.Action("Index", "Home") : Request.UrlReferrer.ToString();

            // headings
            ViewBag.elHeading = "Culinary";
            ViewBag.elSub = "excellence";

            // page model
            ViewBag.page = page;
            ViewBag.brands = brands;
            ViewBag.footer = footer;

            // awards
            ViewBag.awards = awards;

            // back url
            ViewBag.backUrl = backUrl;

            // With no view name given, MVC renders the view named after this action, Index, for
            // this controller.
            return View();
        }
    }
}
