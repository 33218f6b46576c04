<?xml version="1.0" encoding="utf-8"?>
<!-- Stands in for Silverlight's XAML build step: for a XAML file with x:Class it writes the other part of that
     partial class, a field for each element with x:Name and InitializeComponent(), which hands the XAML,
     embedded in the assembly, to Application.LoadComponent. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text" />
  <xsl:param name="AssemblyName" />
  <xsl:param name="XamlFile" />

  <xsl:template match="/*[@x:Class]">
    <xsl:variable name="class">
      <xsl:call-template name="LastPart">
        <xsl:with-param name="name" select="@x:Class" />
      </xsl:call-template>
    </xsl:variable>// Generated from <xsl:value-of select="$XamlFile" /> by the stand-in for Silverlight's XAML build step.
using System.Windows.Controls;
using System.Windows.Shapes;

namespace <xsl:value-of select="substring(@x:Class, 1, string-length(@x:Class) - string-length($class) - 1)" />
{
    public partial class <xsl:value-of select="$class" />
    {
<xsl:for-each select="//*[@x:Name]">        internal <xsl:value-of select="concat(local-name(), ' ', @x:Name)" />;
</xsl:for-each>
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/<xsl:value-of select="$AssemblyName" />;component/<xsl:value-of select="$XamlFile" />", System.UriKind.Relative));
<xsl:for-each select="//*[@x:Name]">            this.<xsl:value-of select="@x:Name" /> = (<xsl:value-of select="local-name()" />)this.FindName("<xsl:value-of select="@x:Name" />");
</xsl:for-each>        }
    }
}
</xsl:template>

  <xsl:template name="LastPart">
    <xsl:param name="name" />
    <xsl:choose>
      <xsl:when test="contains($name, '.')">
        <xsl:call-template name="LastPart">
          <xsl:with-param name="name" select="substring-after($name, '.')" />
        </xsl:call-template>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="$name" />
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
