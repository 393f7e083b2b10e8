<?xml version="1.0" encoding="utf-8"?>
<!-- Sorts the matched patterns of a Basic results file by OverallMatchValue, highest first. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/MatchedPatterns">
    <MatchedPatterns>
      <xsl:for-each select="MatchedPattern">
        <xsl:sort select="OverallMatchValue" data-type="number" order="descending" />
        <xsl:copy-of select="." />
      </xsl:for-each>
    </MatchedPatterns>
  </xsl:template>
</xsl:stylesheet>
