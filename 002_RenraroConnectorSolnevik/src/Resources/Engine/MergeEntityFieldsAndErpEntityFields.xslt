<?xml version="1.0" encoding="utf-8"?>
<!-- The ERP's entity fields merged with Renraro's: a field both have is Renraro's. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="Merge.xslt"/>
  <xsl:output method="xml" indent="yes"/>

  <xsl:template match="/">
    <Response>
      <xsl:copy-of select="$primary/Response/Errors"/>
      <Result>
        <xsl:call-template name="MergeByName">
          <xsl:with-param name="primaryElements" select="$primary/Response/Result/Field"/>
          <xsl:with-param name="secondaryElements" select="$secondary/Response/Result/Field"/>
        </xsl:call-template>
      </Result>
    </Response>
  </xsl:template>

</xsl:stylesheet>
