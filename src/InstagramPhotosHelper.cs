/*
 * Fetches the Instagram account's recent media as a scheduled job and replaces every stored
 * Instagram row with the new list. The hosting environment is told about the instance, so on
 * shutdown its Stop runs. Stop and Execute share one lock and a shutdown flag, so a running fetch
 * finishes before Stop returns and later runs do nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using FluentScheduler;
using Newtonsoft.Json;
using System.Web.Hosting;
using System.Configuration;
using Core.Entities;

namespace Fenlebex
{
    public class InstagramPhotosHelper : IJob,IRegisteredObject 
    {
        private bool _shuttingDown;
        private readonly object _lock = new object();
        public InstagramPhotosHelper()
        {
            HostingEnvironment.RegisterObject(this);
        }
        public void Execute()
        {

            lock (_lock)
            {
                // Once Stop has set the flag, each later run returns at once.
                if (_shuttingDown)
                    return;
                var token = ConfigurationManager.AppSettings["instagramToken"];
                // Asks for up to 50 recent items, with the token passed in the query string.
                var myHttpWebRequest = (HttpWebRequest)WebRequest.Create($"{ConfigurationManager.AppSettings["instagramApiUrl"]}/v1/users/self/media/recent/?access_token={token}&count=50");
                myHttpWebRequest.Method = "GET";
                myHttpWebRequest.Accept = "application/json";
                var myWebResponse = myHttpWebRequest.GetResponse();
                var json = new StreamReader(myWebResponse.GetResponseStream()).ReadToEnd();
                myWebResponse.Close();
                var feed = JsonConvert.DeserializeObject<dynamic>(json);
                var images = feed.data;
                var instagramList= new List<Instagram>();
                foreach (var image in images)
                {
                    string caption = image.user.full_name;
                    string text = image.caption != null ? image.caption.text : null;
                    string link = image.link;
                    var imgLink = "";
                    // A carousel uses its first slide's image, and a single post uses its own
                    // image. When neither exists, the link stays an empty string.
                    if (image.carousel_media != null)
                    {
                        imgLink = image.carousel_media[0].images.standard_resolution.url;
                    }
                    else
                    {
                        if (image.images != null)
                        {
                            imgLink = image.images.standard_resolution.url;
                        }
                    }
                    // A post counts as a video when its videos field is present.
                    bool isVideo = image.videos != null;
                    var ins = new Instagram() {Caption = caption, Text = text,ImgLink = imgLink,Link = link,IsVideo = isVideo};
                    instagramList.Add(ins);
                }             
                // The old rows are removed only after the whole feed has been read and mapped. A
                // failed request or parse throws before this, so the stored rows stay as they
                // were.
                Instagram.DeleteAll();
                foreach (var item in instagramList)
                {
                    Instagram.Insert(item);
                }
            }
        }
        public void Stop(bool immediate)
        {
            // Taking the lock makes Stop wait for any fetch that is still running.
            lock (_lock)
                _shuttingDown = true;
            HostingEnvironment.UnregisterObject(this);
        }
    }
}
