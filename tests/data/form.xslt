<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:f="urn:test:form">
  <xsl:output method="html"/>
  <xsl:template match="/"><html><body><p>Meno: <xsl:value-of select="//f:Name"/></p></body></html></xsl:template>
</xsl:stylesheet>
