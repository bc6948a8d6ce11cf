<?xml version="1.0" encoding="utf-8"?>
<!-- Turns a WordML report, as GenericWML writes it, into the HTML page PrintPreviewWML opens when
     neither Word nor Word Viewer is installed: the page header, the body and the page footer, with
     their paragraphs, runs, tabs, tables and pictures. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:w="http://schemas.microsoft.com/office/word/2003/wordml"
    xmlns:v="urn:schemas-microsoft-com:vml"
    exclude-result-prefixes="w v">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>

  <xsl:template match="/">
    <html>
      <head><title>Preview</title></head>
      <body style="font-family: Arial; font-size: 10pt">
        <xsl:apply-templates select="//w:sectPr/w:hdr[@w:type='odd']/*"/>
        <xsl:apply-templates select="w:wordDocument/w:body"/>
        <xsl:apply-templates select="//w:sectPr/w:ftr[@w:type='odd']/*"/>
      </body>
    </html>
  </xsl:template>

  <!-- The header and footer are placed above; properties and field codes give nothing to show. -->
  <xsl:template match="w:sectPr | w:pPr | w:rPr | w:tblPr | w:tblGrid | w:trPr | w:tcPr | w:instrText"/>

  <xsl:template match="w:p">
    <p style="margin: 0">
      <xsl:if test="w:pPr/w:jc">
        <xsl:attribute name="align"><xsl:value-of select="w:pPr/w:jc/@w:val"/></xsl:attribute>
      </xsl:if>
      <xsl:apply-templates/>
      <xsl:if test="not(.//w:t[string-length() &gt; 0]) and not(.//w:pict)">&#160;</xsl:if>
    </p>
  </xsl:template>

  <xsl:template match="w:r">
    <xsl:choose>
      <xsl:when test="w:rPr/w:b"><b><xsl:apply-templates/></b></xsl:when>
      <xsl:otherwise><xsl:apply-templates/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="w:t"><xsl:value-of select="."/></xsl:template>

  <xsl:template match="w:tab">&#160;&#160;&#160;&#160;&#160;&#160;&#160;&#160;</xsl:template>

  <xsl:template match="w:tbl">
    <table cellspacing="0" cellpadding="2" style="width: 100%; border-collapse: collapse">
      <xsl:if test="w:tblPr/w:tblBorders">
        <xsl:attribute name="border">1</xsl:attribute>
      </xsl:if>
      <xsl:apply-templates select="w:tr"/>
    </table>
  </xsl:template>

  <xsl:template match="w:tr">
    <tr><xsl:apply-templates select="w:tc"/></tr>
  </xsl:template>

  <xsl:template match="w:tc">
    <td valign="top">
      <xsl:if test="w:tcPr/w:gridSpan">
        <xsl:attribute name="colspan"><xsl:value-of select="w:tcPr/w:gridSpan/@w:val"/></xsl:attribute>
      </xsl:if>
      <xsl:apply-templates/>
    </td>
  </xsl:template>

  <!-- A picture: the PNG in w:binData, shown at the size of its shape. -->
  <xsl:template match="w:pict">
    <img src="data:image/png;base64,{normalize-space(w:binData)}" style="{v:shape/@style}"/>
  </xsl:template>
</xsl:stylesheet>
