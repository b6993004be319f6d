using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Web;
using System.Drawing;

namespace WST
{
    /// <summary>
    /// Marked serializable so a page is stored with its site tree, including the fetched Text,
    /// Image and BinaryData.
    /// </summary>
    [Serializable()]
    public class Page
    {
        /// <summary>
        /// Set only through InitPage. Refers to the page where the loop that contains this page
        /// begins.
        /// </summary>
        Page mPrePage;
        /// Page一定不为空，而且它的Site对象一定是全局唯一的实例(Root对象也是)
        Site mSite;

        /// 它的Parent有可能为空，但不能是除了Site和Page以外的类型
        /// 因为Site必定有Parent，所以Parent为空就只能是Root中的Site
        /// 而且Page的parent必然是某个Site或者是另一个Page
        object mParent;

        /// <summary>
        /// Hidden from IntelliSense. It sets the owning site, parent and loop-start page in one
        /// call, so the three read-only properties stay null until it runs.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitPage(Site site, object parent, Page prePage)
        {
            mSite = site;
            mParent = parent;
            mPrePage = prePage;
        }

        #region 公有属性

        /// <summary>
        /// 页面名称，必须是唯一的
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// GET or POST.
        /// </summary>
        public HttpVerb Method { get; set; }
        /// <summary>
        /// 该页访问的Url
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// Referer
        /// </summary>
        public string Referer { get; set; }
        /// <summary>
        /// Post请求时提交的数据内容
        /// </summary>
        public string PostData { get; set; }
        /// <summary>
        /// 如果是循环请求，必须设置为true
        /// </summary>
        public bool IfRepeat { get; set; }
        /// <summary>
        /// 两次请求之间可以暂停设定的时间(s)
        /// </summary>
        public uint PauseSeconds { get; set; }
        /// <summary>
        /// 网页内容
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// 页面中包含的链接，可以用来验证链接的有效性
        /// </summary>
        public List<string> Links { get; set; }
        /// <summary>
        /// 网页内容去除标记
        /// </summary>
        public string PlainText { get; set; }
        /// <summary>
        /// 图像内容
        /// </summary>
        public Image Image { get; set; }
        /// <summary>
        /// 图像、文件保存路径
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// 文件二进制数据
        /// </summary>
        public byte[] BinaryData { get; set; }
        /// <summary>
        /// 用户定义的标签字段
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// 用于记录页面数据的变化
        /// </summary>
        public string Data { get; set; }
        /// <summary>
        /// 用于验证的验证码
        /// </summary>
        public string VerificationCode { get; set; }
        #endregion

        #region 公共只读属性

        /// <summary>
        /// 用于循环中的页面，即此页面开始的一个循环，是指以该页开始的Page
        /// </summary>
        public Page PrePage { get { return mPrePage; } }
        /// <summary>
        /// 该页面所属的站点
        /// </summary>
        public Site Site { get { return mSite; } }
        /// <summary>
        /// 该页面所属的父节点
        /// </summary>
        public object Parent { get { return mParent; } }

        #endregion

        /// 与UrlEncode不同的是，如果当前字符是空格，UrlEncode之后表示为+号表示，而此处不同的是表示为%20
        public string UrlEncode(string s)
        {
            // HttpUtility.UrlEncode writes a space as "+", and a literal plus is already encoded
            // as %2B before this step, so only spaces become %20. For "a b+c" the result is
            // "a%20b%2bc".
            return HttpUtility.UrlEncode(s).Replace("+", "%20");
        }

        /// 返回介于两个字符串之间的中间字符串
        public string GetMidString(string Source, string Start, string End)
        {
            // Start and End are escaped, so they match as plain text. The lazy match stops at the
            // first End after Start; with no match, Value is an empty string.
            Regex r = new Regex("(?<=(" + Regex.Escape(Start) + "))[.\\s\\S]*?(?=(" + Regex.Escape(End) + "))", RegexOptions.Multiline | RegexOptions.Singleline);
            return r.Match(Source).Value;
        }
    }

    /// <summary>
    /// The numeric values are fixed explicitly, so stored values keep their meaning if members are
    /// reordered.
    /// </summary>
    public enum HttpContentType
    {
        Text = 0,
        Image = 1,
        File = 2,
        UnKnown = 3
    }

    public enum HttpVerb
    {
        GET = 0,
        POST = 1,
        HEAD = 2
    }

    /// <summary>
    /// Uses short as its underlying type, so values outside the short range can't be assigned.
    /// </summary>
    public enum ProxySelector : short
    {
        None = 0,
        IE = 1,
        UserSpecified = 2,
        ProxyList = 3
    }
    /// 验证码类型
    public enum VerificationType
    {
        None = 0,
        InPopWindow = 1,
        InListView = 2
    }
}
