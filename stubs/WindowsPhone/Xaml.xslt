<?xml version="1.0"?>
<!-- Stand-in for the phone's XAML code generator: one internal field per x:Name and InitializeComponent(). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text"/>
  <xsl:param name="file"/>
  <xsl:param name="assembly"/>
  <xsl:template match="/*">
namespace <xsl:value-of select="substring-before(@x:Class, '.')"/>
{
    public partial class <xsl:value-of select="substring-after(@x:Class, '.')"/>
    {<xsl:for-each select="//*[@x:Name]">
        internal global::<xsl:call-template name="type"/><xsl:value-of select="concat(' ', @x:Name)"/>;</xsl:for-each>

        public void InitializeComponent()
        {
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri("/<xsl:value-of select="$assembly"/>;component/<xsl:value-of select="translate($file, '\', '/')"/>", global::System.UriKind.Relative));<xsl:for-each select="//*[@x:Name]">
            this.<xsl:value-of select="@x:Name"/> = (global::<xsl:call-template name="type"/>)FindName("<xsl:value-of select="@x:Name"/>");</xsl:for-each>
        }
    }
}
</xsl:template>
  <xsl:template name="type">
    <xsl:choose>
      <xsl:when test="starts-with(namespace-uri(), 'clr-namespace:')">
        <xsl:value-of select="substring-before(concat(substring-after(namespace-uri(), 'clr-namespace:'), ';'), ';')"/>
      </xsl:when>
      <xsl:otherwise>System.Windows.Controls</xsl:otherwise>
    </xsl:choose>.<xsl:value-of select="local-name()"/>
  </xsl:template>
</xsl:stylesheet>
