<?xml version="1.0" encoding="utf-8"?>
<!-- EC API GetProducts with the Image mappings => Solnevik product images named {guid}.{extension}, leaving out those the image cache holds. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:renraro="http://RenraroNamespace" exclude-result-prefixes="renraro">
  <xsl:output method="xml" indent="yes"/>

  <xsl:template match="/">
    <Response>
      <Result>
        <xsl:for-each select="Response/Result/Products/Product">
          <xsl:variable name="productId" select="string(@key)"/>
          <xsl:for-each select="Image | Variant/Image">
            <xsl:variable name="variantId" select="string(parent::Variant/@key)"/>
            <xsl:variable name="imageName" select="concat(@id, '.', renraro:GetFileExtensionFromImageServerUrl(string(@url), string(@filename)))"/>
            <xsl:if test="renraro:IsImageInCache($productId, $variantId, $imageName) = 'false'">
              <ProductImage>
                <field name="ProductId" value="{$productId}"/>
                <field name="VariantId" value="{$variantId}"/>
                <field name="ImageName" value="{$imageName}"/>
              </ProductImage>
            </xsl:if>
          </xsl:for-each>
        </xsl:for-each>
      </Result>
    </Response>
  </xsl:template>

</xsl:stylesheet>
