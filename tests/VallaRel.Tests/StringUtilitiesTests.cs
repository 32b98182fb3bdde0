/*
 * Checks the HTML helpers of StringUtilities. Each strip method removes only its own kind of tag,
 * in upper or lower case and across a line break, together with the tag's content. GetExcerpt
 * removes tags and script content, decodes entities, folds whitespace into single spaces, and cuts
 * a long text at 150 characters with "..." added.
 */
using VallaRel.Utilities;
using Xunit;

namespace VallaRel.Tests
{
    public class StringUtilitiesTests
    {
        [Fact]
        public void StrippingRemovesIframesAndScriptsWithTheirContent()
        {
            string html = "<p>a</p><IFRAME src=\"x\">\nframe</IFRAME><script type=\"text/javascript\">if (a < b) go();</script><p>b</p><iframe src=\"y\"></iframe>";

            Assert.Equal("<p>a</p><script type=\"text/javascript\">if (a < b) go();</script><p>b</p>", StringUtilities.StripIframeTags(html));
            Assert.Equal("<p>a</p><IFRAME src=\"x\">\nframe</IFRAME><p>b</p><iframe src=\"y\"></iframe>", StringUtilities.StripScriptTags(html));
        }

        [Fact]
        public void ExcerptIsTheShortenedTextWithoutTags()
        {
            Assert.Equal("Anpfiff & Doppel 3:0", "<p>Anpfiff &amp;\n <b>Doppel</b></p><script>x();</script> 3:0".GetExcerpt());

            string excerpt = ("<p>" + new string('x', 200) + "</p>").GetExcerpt();
            Assert.Equal(new string('x', 150) + "...", excerpt);
        }
    }
}
