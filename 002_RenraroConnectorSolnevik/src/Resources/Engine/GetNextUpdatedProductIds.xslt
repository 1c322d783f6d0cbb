<?xml version="1.0" encoding="utf-8"?>
<!-- EC API GetProducts modified in a span, in key order => the Solnevik Ids of those after the last processed Id. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:renraro="http://RenraroNamespace" exclude-result-prefixes="renraro">
  <xsl:output method="xml" indent="yes"/>

  <xsl:template match="/">
    <xsl:variable name="lastProcessedId" select="renraro:GetLastProcessedId()"/>
    <xsl:variable name="products" select="Response/Result/Products/Product"/>
    <Response>
      <Result>
        <xsl:for-each select="$products[not($products[@key = $lastProcessedId]) or preceding-sibling::Product[@key = $lastProcessedId]]">
          <Product>
            <field name="Id" value="{@key}"/>
          </Product>
        </xsl:for-each>
      </Result>
    </Response>
  </xsl:template>

</xsl:stylesheet>
