<?xml version="1.0" encoding="utf-8"?>
<!-- The ERP's products and their variants merged with Renraro's of the same Id: a field both have is Renraro's; a product Renraro lacks stays, saying why. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:renraro="http://RenraroNamespace" exclude-result-prefixes="renraro">
  <xsl:include href="Merge.xslt"/>
  <xsl:output method="xml" indent="yes"/>

  <xsl:template match="/">
    <xsl:variable name="renraroProducts" select="$secondary/Response/Result/Product"/>
    <Response>
      <xsl:copy-of select="$primary/Response/Errors"/>
      <Result>
        <xsl:for-each select="$primary/Response/Result/Product">
          <xsl:variable name="id" select="string(field[@name = 'Id']/@value)"/>
          <xsl:variable name="renraroProduct" select="$renraroProducts[field[@name = 'Id']/@value = $id]"/>
          <Product>
            <xsl:if test="not($renraroProduct)">
              <xsl:comment><xsl:value-of select="renraro:GetErrorMessageForWhyNoProduct($id)"/></xsl:comment>
            </xsl:if>
            <xsl:call-template name="MergeFieldsAndVariants">
              <xsl:with-param name="secondaryElement" select="$renraroProduct"/>
            </xsl:call-template>
          </Product>
        </xsl:for-each>
      </Result>
    </Response>
  </xsl:template>

</xsl:stylesheet>
