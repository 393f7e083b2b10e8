<?xml version="1.0" encoding="utf-8"?>
<!-- Sorts the matched services of a Basic results file by OverallMatchValue, highest first. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/MatchedServices">
    <MatchedServices>
      <xsl:for-each select="MatchedService">
        <xsl:sort select="OverallMatchValue" data-type="number" order="descending" />
        <xsl:copy-of select="." />
      </xsl:for-each>
    </MatchedServices>
  </xsl:template>
</xsl:stylesheet>
