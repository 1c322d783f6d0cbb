<?xml version="1.0" encoding="utf-8"?>
<!-- Shared by the Merge stylesheets: the primary (ERP) document is Primary.xml, the secondary (Renraro) document is Secondary.xml. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">

  <xsl:variable name="primary" select="document('Primary.xml')"/>
  <xsl:variable name="secondary" select="document('Secondary.xml')"/>

  <!-- The elements of both lists by their name: the secondary's where both have one, the primary's others first. -->
  <xsl:template name="MergeByName">
    <xsl:param name="primaryElements"/>
    <xsl:param name="secondaryElements"/>
    <xsl:copy-of select="$primaryElements[not(@name = $secondaryElements/@name)]"/>
    <xsl:copy-of select="$secondaryElements"/>
  </xsl:template>

  <!-- The fields of the current element merged by name with those of the secondary element, then each of its Variants with the secondary's Variant of the same Id. -->
  <xsl:template name="MergeFieldsAndVariants">
    <xsl:param name="secondaryElement"/>
    <xsl:call-template name="MergeByName">
      <xsl:with-param name="primaryElements" select="field"/>
      <xsl:with-param name="secondaryElements" select="$secondaryElement/field"/>
    </xsl:call-template>
    <xsl:for-each select="Variant">
      <xsl:variable name="id" select="string(field[@name = 'Id']/@value)"/>
      <Variant>
        <xsl:call-template name="MergeFieldsAndVariants">
          <xsl:with-param name="secondaryElement" select="$secondaryElement/Variant[field[@name = 'Id']/@value = $id]"/>
        </xsl:call-template>
      </Variant>
    </xsl:for-each>
  </xsl:template>

</xsl:stylesheet>
