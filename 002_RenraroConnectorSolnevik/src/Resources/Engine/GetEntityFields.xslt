<?xml version="1.0" encoding="utf-8"?>
<!-- EC API GetConfiguration of the channel => Solnevik entity fields: one Field per Product Field mapping. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:renraro="http://RenraroNamespace" exclude-result-prefixes="renraro">
  <xsl:output method="xml" indent="yes"/>

  <xsl:template match="/">
    <xsl:variable name="captionTemplate" select="renraro:GetSolnevikCaptionTemplate()"/>
    <Response>
      <Result>
        <xsl:for-each select="Response/Result/Channel/Product/Mappings/Mapping[OutputKind = 'Field']">
          <Field name="{To}" type="{renraro:GetSolnevikTypeForFieldName('Product', string(To))}"
                 caption="{renraro:GetOutputCaptionUsingTemplate($captionTemplate, string(To), string(ECommerceHelp), '')}"/>
        </xsl:for-each>
      </Result>
    </Response>
  </xsl:template>

</xsl:stylesheet>
