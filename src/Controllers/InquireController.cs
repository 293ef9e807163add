/*
 * Serves the inquiry page and turns its three forms into emails sent through EmailHelper to
 * addresses stored on the inquire Page entity: careers go to Email1, franchise to Email2 and
 * customer care to Email3. The two forms that take uploads check extension and size first. They
 * then write each file to ~/Media under its original name so it can be attached, send the mail,
 * and try to delete the files. Each post answers with JSON carrying success and, on rejection, a
 * message.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Core.Entities;
using Core.Helpers;

namespace Fenlebex.Controllers
{
    public class InquireController : Controller
    {
        public ActionResult Index()
        {
            var page = Core.Entities.Page.GetInquire();
            var footerPage = Core.Entities.Page.GetFooter();
            var brands = Brand.GetList();
            string googleMapsAPIKey = ConfigurationManager.AppSettings["googleMapsAPIKey"];

            // Falls back to the home page when the request has no referrer, so the view always has
            // a back link.
            var backUrl = Request.UrlReferrer == null || String.IsNullOrEmpty(Request.UrlReferrer.ToString()) ? Url.Action("Index", "Home") : Request.UrlReferrer.ToString();

            ViewBag.elHeading = "Ask us";
            ViewBag.elSub = "questions";
            
            ViewBag.page = page;
            ViewBag.footer = footerPage;
            ViewBag.brands = brands;
            ViewBag.googleMapsAPIKey = googleMapsAPIKey;
            ViewBag.backUrl = backUrl;

            return View();
        }

        [HttpPost]
        public ActionResult SendCareers(string Name, string LastName, string Brand, string Email, string Position, string Message, string Phone, HttpPostedFileBase Resume)
        {
            var ext = System.IO.Path.GetExtension(Resume.FileName);
            // The check is case-sensitive, so only lowercase ".docx" or ".pdf" passes and "cv.PDF"
            // is rejected.
            if (ext != ".docx" && ext != ".pdf")
                return Json(new { success = false, message = "Wrong file format!" });

            // 26214400 is 25 × 1024 × 1024 bytes; a file of exactly that size still passes because
            // the check is strictly greater.
            long limiter = 26214400; //25MB
            if (Resume.ContentLength > limiter)
                return Json(new { success = false, message = "Exceeded maximal file size!" });

            // The sender address comes first, then the message, then name, surname and phone on
            // one line.
            string body = string.Format("Sent from: {0}\n\n{1}\n\n{2} {3} {4}", Email, Message, Name, LastName, Phone);

            var page = Core.Entities.Page.GetInquire();

            string docName = System.IO.Path.GetFileName(Resume.FileName);
            string fileName = Server.MapPath("~/Media/" + docName);
            Resume.SaveAs(fileName);
            string[] attachments = { fileName };

            // The subject joins brand and position with a hyphen, so "North" and "Chef" give
            // "North-Chef".
            EmailHelper.Send(page.Email1, Brand + "-" + Position, body, attachments);

            // Deletion runs only after Send returns, and a failure to delete is ignored so the
            // client still gets success.
            try
            {
                System.IO.File.Delete(fileName);
            }
            catch { }

            return Json(new { success = true });
        }

        [HttpPost]
        public ActionResult SendFranchise(string Name, string LastName, string Email, string Brand, string Message, string Phone, HttpPostedFileBase Application, HttpPostedFileBase Letter)
        {
            var ext1 = System.IO.Path.GetExtension(Application.FileName);
            var ext2 = System.IO.Path.GetExtension(Letter.FileName);
            // Both files must pass, so one bad file rejects the whole request before anything is
            // saved.
            if ((ext1 != ".docx" && ext1 != ".pdf") || (ext2 != ".docx" && ext2 != ".pdf"))
                return Json(new { success = false, message = "Wrong file format!" });

            long limiter = 26214400; //25MB
            if (Application.ContentLength > limiter || Letter.ContentLength > limiter)
                return Json(new { success = false, message = "Exceeded maximal file size!" });

            string body = string.Format("Sent from: {0}\n\n{1}\n\n{2} {3} {4}", Email, Message, Name, LastName, Phone);

            var page = Core.Entities.Page.GetInquire();

            string appName = System.IO.Path.GetFileName(Application.FileName);
            string fileApp  = Server.MapPath("~/Media/" + appName);
            Application.SaveAs(fileApp);

            string letterName = System.IO.Path.GetFileName(Letter.FileName);
            string fileLet = Server.MapPath("~/Media/" + letterName);
            Letter.SaveAs(fileLet);

            string[] attachments = { fileApp, fileLet };

            // Both saved files are attached to one mail whose subject is just the brand.
            EmailHelper.Send(page.Email2, Brand, body, attachments);

            try
            {
                System.IO.File.Delete(fileApp);
            }
            catch { }

            // Each file is deleted in its own try block so a failure on the application file does
            // not keep the letter file.
            try
            {
                System.IO.File.Delete(fileLet);
            }
            catch { }

            return Json(new { success = true });
        }


        [HttpPost]
        public ActionResult SendCustomerCare(string Name, string LastName, string Email, string Message, string HelpTopic, string Phone, string Subject = "", string Complaints = "")
        {
            string body = string.Format("Sent from: {0}\n\n{1}\n\n{2} {3} {4}", Email, Message, Name, LastName, Phone);
            var page = Core.Entities.Page.GetInquire();

            // When Subject is empty the subject line is Complaints alone; otherwise it is Subject,
            // " - " and HelpTopic, so "Order" and "Delivery" give "Order - Delivery".
            EmailHelper.Send(page.Email3, String.IsNullOrEmpty(Subject) ? Complaints : Subject + " - " + HelpTopic, body);
            return Json(new { success = true });
        }
    }
}
