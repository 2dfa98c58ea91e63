/*
 * Tests that ApplicationSettings survive an XML round trip through XmlSerializer and the copy
 * constructor, and that absent or out-of-range XML values leave the defaults in place. They also
 * check that ImageTheme loads the shipped base theme from Application.StartupPath and throws when
 * a theme index breaks its DTD.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace com.prirofen.mesh.flash.help.tests
{
	public class SettingsAndThemeTests : TestFiles
	{
		private static ApplicationSettings load(string xml)
		{
			return (ApplicationSettings)new XmlSerializer(typeof(ApplicationSettings)).Deserialize(new StringReader(xml));
		}

		[Fact]
		public void SettingsComeBackFromTheirXml()
		{
			ApplicationSettings settings = new ApplicationSettings();
			settings.HelpPaths = new HelpPath[] { new HelpPath("/help/flex/toc.xml", "Flex Help") };
			settings.SearchTermList = new string[] { "array", "string" };
			settings.ToggleNodeOnSelect = true;
			settings.Version = "9.3";
			StringWriter xml = new StringWriter();
			new XmlSerializer(typeof(ApplicationSettings)).Serialize(xml, settings);

			ApplicationSettings read = load(xml.ToString());
			// Asserting on the copy tests deserialization and the copy constructor together; Theme
			// was never set, so "base" must come from the defaults.
			ApplicationSettings copy = new ApplicationSettings(read);

			Assert.Equal("9.3", read.Version);
			Assert.Equal("Flex Help", copy.HelpPaths[0].Name);
			Assert.Equal("/help/flex/toc.xml", copy.HelpPaths[0].Path);
			Assert.Equal(new[] { "array", "string" }, copy.SearchTermList);
			Assert.True(copy.ToggleNodeOnSelect);
			Assert.Equal("base", copy.Theme);
		}

		[Fact]
		public void MissingOrInvalidValuesKeepTheDefaults()
		{
			// Only an out-of-range index is given, so every other property stays at its default,
			// and -5 must come back as -1.
			ApplicationSettings read = load("<ApplicationSettings searchFilterCheckedIndex=\"-5\" />");

			Assert.Equal("base", read.Theme);
			Assert.Equal("http://www.helpapp.example/files/helpapp/home_redirect.cfm", read.StartURL);
			Assert.Equal("#ebff40", read.SearchTermHighlightColor);
			Assert.Equal(-1, read.SearchFilterCheckedIndex);
			Assert.Empty(read.SearchTermList);
			Assert.Equal(0, read.HelpPathCount);
		}

		[Fact]
		public void BaseThemeLoadsAllItsImages()
		{
			ImageTheme theme = new ImageTheme(Path.Combine(Application.StartupPath, "themes/base/index.xml"));

			Assert.Equal("base", theme.Name);
			Assert.Equal(32, theme.GetImageList().Images.Count);
			Assert.True(File.Exists(Path.Combine(theme.BaseDir, theme.ErrorStatusIcon)));
			Assert.False(string.IsNullOrEmpty(theme.AuthorUrl));
		}

		[Fact]
		public void ThemeThatBreaksItsDtdIsRefused()
		{
			string index = File.ReadAllText(Path.Combine(Application.StartupPath, "themes/base/index.xml"));
			// The broken copy goes into the temporary folder, so the shipped theme stays intact;
			// dropping the author's url attribute is what breaks the DTD.
			string broken = this.Write("broken/index.xml", index.Replace("<author url=\"http://www.helpapp.example/\">", "<author>"));

			Exception e = Assert.Throws<Exception>(() => new ImageTheme(broken));
			Assert.StartsWith("Theme XML format in invalid.", e.Message);
		}
	}
}
