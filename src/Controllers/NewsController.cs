/*
 * Serves the news pages. Index renders the current year's items grouped by month. GetYearsNews
 * returns the same grouping for a posted year as a partial view. PreviousNewsExist answers with a
 * JSON flag, and Details shows one item with its neighbours by publish date. Data comes from
 * static calls on the entity classes and reaches the views only through ViewBag, so ViewBag keys
 * and view paths must stay matched. Both grouping loops assume the list arrives ordered by publish
 * date.
 */
using Core.Entities;
using Core.Extension.Mapping;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;


namespace Fenlebex.Controllers
{
    public class NewsController : Controller
    {
        public ActionResult Index(long topicId = 0)
        {
            var brands = Brand.GetList();
            var news = News.GetList(DateTime.Now.Year, topicId: topicId);
            var page = Page.GetNews();
            var footer = Page.GetFooter();
            // The same check PreviousNewsExist runs, here for the current year and passed to the
            // view.
            bool moreNewsExist = News.MoreNewsExist(DateTime.Now.Year);

            var newsByMonth = new List<List<News>>();
            // A null or empty list leaves newsByMonth empty instead of failing.
            if (news != null && news.Count > 0)
            {
                int month = news[0].PublishDate.Month;

                List<News> monthNews = new List<News>();

                // Groups runs of consecutive items sharing a month, so order matters: months
                // 5,5,3,5 give [[5,5],[3],[5]]. Only the month is compared, which is enough while
                // the list holds a single year.
                foreach (var item in news)
                {
                    if (item.PublishDate.Month == month)
                    {
                        monthNews.Add(item);
                    }
                    else
                    {
                        newsByMonth.Add(monthNews);
                        monthNews = new List<News>();
                        monthNews.Add(item);
                        month = item.PublishDate.Month;
                    }
                }

                // The loop only flushes a group when the month changes, so the last group must be
                // added here or it would be dropped.
                newsByMonth.Add(monthNews);
            }

            // Falls back to the home page when the request carries no referrer.
            string backUrl = (Request.UrlReferrer == null || string.IsNullOrEmpty(Request.UrlReferrer.ToString())) ? Url.Action("Index", "Home") : Request.UrlReferrer.ToString();

            ViewBag.elHeading = "Gastronomic";
            ViewBag.elSub = "updates";
            ViewBag.page = page;
            ViewBag.footer = footer;
            ViewBag.brands = brands;
            ViewBag.news = newsByMonth;
            ViewBag.currentYear = DateTime.Now.Year;
            ViewBag.backUrl = backUrl;
            ViewBag.moreNewsExist = moreNewsExist;
            return View();
        }


        [HttpPost]
        public ActionResult GetYearsNews(int year, long topicId = 0)
        {
            // Applies the same month grouping as Index, but to the posted year and topic.
            var news = News.GetList(year, topicId);

            var newsByMonth = new List<List<News>>();
            if (news != null && news.Count > 0)
            {
                int month = news[0].PublishDate.Month;

                List<News> monthNews = new List<News>();

                foreach (var item in news)
                {
                    if (item.PublishDate.Month == month)
                    {
                        monthNews.Add(item);
                    }
                    else
                    {
                        newsByMonth.Add(monthNews);
                        monthNews = new List<News>();
                        monthNews.Add(item);
                        month = item.PublishDate.Month;
                    }
                }

                newsByMonth.Add(monthNews);
            }
            ViewBag.news = newsByMonth;

            // The partial reads ViewBag.news, so the key must stay "news".
            return PartialView("~/Views/Partials/_YearNewsSection.cshtml");
        }

        [HttpPost]
        public ActionResult PreviousNewsExist(int currentYear)
        {
            bool moreNewsExist = News.MoreNewsExist(currentYear);

            // Returns an object whose ok property holds the flag.
            return Json(new { ok = moreNewsExist });
        }

        public ActionResult Details(long id)
        {
            var news = News.Get(id);
            // Neighbours are found by publish date, not by id.
            var prevNews = News.GetPreviousOne(news.PublishDate);
            var nextNews = News.GetNextOne(news.PublishDate);
            var topics = Topic.GetList();
            var brands = Brand.GetList();
            var footer = Page.GetFooter();
            var page = Page.GetNews();

            // Without a referrer, back leads to the news list rather than home.
            string backUrl = (Request.UrlReferrer == null || string.IsNullOrEmpty(Request.UrlReferrer.ToString())) ? Url.Action("Index", "News") : Request.UrlReferrer.ToString();

            ViewBag.brands = brands;
            ViewBag.news = news;
            ViewBag.topics = topics;
            ViewBag.prevNews = prevNews;
            ViewBag.nextNews = nextNews;
            ViewBag.footer = footer;
            ViewBag.page = page;
            ViewBag.backUrl = backUrl;
            return View();
        }
    }
}
