<?xml version="1.0" encoding="utf-8"?>
<!-- EC API GetCategories => Solnevik product categories: a field per KeyField and Field output of the Category mappings. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:renraro="http://RenraroNamespace" exclude-result-prefixes="renraro">
  <xsl:output method="xml" indent="yes"/>

  <xsl:template match="/">
    <Response>
      <Result>
        <xsl:for-each select="Response/Result/Categories/Category">
          <ProductCategory>
            <xsl:for-each select="KeyField | Field">
              <field name="{@name}" value="{renraro:ConvertFieldValueToSolnevikFormat('Category', string(@name), string(.))}"/>
            </xsl:for-each>
          </ProductCategory>
        </xsl:for-each>
      </Result>
    </Response>
  </xsl:template>

</xsl:stylesheet>
