<?xml version="1.0" encoding="utf-8"?>
<!-- EC API GetProducts => Solnevik products: a field per KeyField and Field output, values in Solnevik's format; images as fields when configured. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:renraro="http://RenraroNamespace" exclude-result-prefixes="renraro">
  <xsl:output method="xml" indent="yes"/>

  <xsl:template match="/">
    <xsl:variable name="imagesAsFields" select="renraro:GetOutputImagesAsFields()"/>
    <Response>
      <Result>
        <xsl:for-each select="Response/Result/Products/Product">
          <Product>
            <xsl:for-each select="KeyField | Field">
              <field name="{@name}" value="{renraro:ConvertFieldValueToSolnevikFormat('Product', string(@name), string(.))}"/>
            </xsl:for-each>
            <xsl:if test="$imagesAsFields = 'true'">
              <xsl:for-each select="Image">
                <field name="ImageUrl" value="{@id}"/>
              </xsl:for-each>
            </xsl:if>
          </Product>
        </xsl:for-each>
      </Result>
    </Response>
  </xsl:template>

</xsl:stylesheet>
