<?xml version="1.0" encoding="utf-8"?>
<!-- DynamicLabel.aspx: one text box per <question> of Dynamic/fields.xml, as markup for Page.ParseControl
     (which needs the Control directive first on Mono). The boxes hold the parts of the grid's Values cell. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:asp="remove">
	<xsl:output method="xml" omit-xml-declaration="yes" />
	<xsl:template match="/*">
		<xsl:text disable-output-escaping="yes">&lt;%@ Control LinePragmas="false" %&gt;</xsl:text>
		<table>
			<xsl:for-each select="question">
				<tr>
					<td><xsl:value-of select="@name" /></td>
					<td><asp:TextBox runat="server" MaxLength="{@length}" Enabled="false" data-key="Values" /></td>
				</tr>
			</xsl:for-each>
		</table>
	</xsl:template>
</xsl:stylesheet>
