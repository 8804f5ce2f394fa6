/*
 * Wraps ASP.NET's page handler factory so that pages which end the response in their constructor
 * still finish cleanly. GetHandler clears any leftover abort state, opens the timeout window
 * through reflection, and then delegates to the wrapped factory. An abort raised while the page is
 * being created, whether bare or wrapped, is reset and answered with a handler that writes
 * nothing.
 */
using System;
using System.Threading;
using System.Web;
using System.Web.UI;

namespace BrineRio.Web.UI
{
    /// <summary>
    /// 页面工厂：店面页在构造函数里工作，并在那里调用 Response.End。IIS 上这会中止线程、结束请求；
    /// Mono 只在请求可超时期间才中止线程，而且中止发生在创建页面的反射调用里，被包装后成了错误页。
    /// 这里在创建页面前打开可超时期间（IIS 上没有此方法），并接住这次中止，请求照常结束。
    /// Mono 的池线程还会留下以前请求的中止（未复位的中止请求、中止阈值），此后被 catch 接住的中止在 catch 之后
    /// 不再继续，Response.End 之后页面照样输出：所以每个请求开始时先复位留下的中止，再在本线程中止并复位一次。
    /// </summary>
    public class PageFactory : IHttpHandlerFactory
    {
        /// <summary>
        /// Created with nonPublic set to true because PageHandlerFactory's constructor is not
        /// public; this one instance serves every request.
        /// </summary>
        readonly IHttpHandlerFactory pages = (IHttpHandlerFactory)Activator.CreateInstance(typeof(PageHandlerFactory), true);

        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0) Thread.ResetAbort();
            try { Thread.CurrentThread.Abort(); } catch (ThreadAbortException) { Thread.ResetAbort(); }
            typeof(HttpContext).GetMethod("BeginTimeoutPossible", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.Invoke(context, null);
            try
            {
                return pages.GetHandler(context, requestType, url, pathTranslated);
            }
            catch (Exception e) when (e is ThreadAbortException || e.InnerException is ThreadAbortException)
            {
                if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0) Thread.ResetAbort();
                return new Ended();
            }
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
            pages.ReleaseHandler(handler);
        }

        /// <summary>已由 Response.End 结束的请求：不再输出</summary>
        class Ended : IHttpHandler
        {
            /// <summary>
            /// Holds no state, so it can be reused.
            /// </summary>
            public bool IsReusable { get { return true; } }
            public void ProcessRequest(HttpContext context) { }
        }
    }
}
