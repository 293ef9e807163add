/*
 * On start-up, maps the controller/action/id route with Home/Index as default, and schedules the
 * Instagram job to run at once and then every hour.
 */
using System.Web.Mvc;
using System.Web.Routing;
using FluentScheduler;

namespace Fenlebex
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
            JobManager.AddJob<InstagramPhotosHelper>(s => s.ToRunNow().AndEvery(1).Hours());
        }
    }
}
