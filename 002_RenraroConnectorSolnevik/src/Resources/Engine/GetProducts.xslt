<?xml version="1.0" encoding="utf-8"?>
<!-- EC API GetProducts => Solnevik products and their variants: a field per KeyField and Field output, values in Solnevik's format; images as fields when configured. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:renraro="http://RenraroNamespace" exclude-result-prefixes="renraro">
  <xsl:output method="xml" indent="yes"/>

  <xsl:variable name="imagesAsFields" select="renraro:GetOutputImagesAsFields()"/>

  <xsl:template match="/">
    <Response>
      <Result>
        <xsl:for-each select="Response/Result/Products/Product">
          <Product>
            <xsl:call-template name="Fields">
              <xsl:with-param name="entity" select="'Product'"/>
            </xsl:call-template>
            <xsl:for-each select="Variant">
              <Variant>
                <xsl:call-template name="Fields">
                  <xsl:with-param name="entity" select="'Variant'"/>
                </xsl:call-template>
              </Variant>
            </xsl:for-each>
          </Product>
        </xsl:for-each>
      </Result>
    </Response>
  </xsl:template>

  <xsl:template name="Fields">
    <xsl:param name="entity"/>
    <xsl:for-each select="KeyField | Field">
      <field name="{@name}" value="{renraro:ConvertFieldValueToSolnevikFormat($entity, string(@name), string(.))}"/>
    </xsl:for-each>
    <xsl:if test="$imagesAsFields = 'true'">
      <xsl:for-each select="Image">
        <field name="ImageUrl" value="{@id}"/>
      </xsl:for-each>
    </xsl:if>
  </xsl:template>

</xsl:stylesheet>
