/*
 * Configuration receives the OWIN app builder but adds no middleware to the pipeline.
 */
using Owin;

namespace Fenlebex
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
        }
    }
}
