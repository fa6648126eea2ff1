/*
 * Checks that a realm export document survives an XmlSerializer round trip. The test fills a
 * NirvanaRealm with one config group holding one item, one security group with a subject entry and
 * a reference, one channel and an empty interface set. It then writes the document to a string and
 * reads it back. The text check shows that a config group's name is written as an XML attribute;
 * the checks after it show that each nested array comes back with exactly one element and that the
 * scalar fields are unchanged.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using com.lanritro.nirvana.nAdminAPI.xml;
using Xunit;

namespace nAdminAPI.Tests
{
	public class XmlExportTests
	{
		[Fact]
		public void RealmDocumentWithConfigAndSecurityGroupsRoundTrips()
		{
			NirvanaRealm realm = new NirvanaRealm();
			realm.name = "xmlRealm";
			realm.exportDate = new DateTime(2024, 5, 17);
			realm.comment = "export";
			ConfigGroup group = new ConfigGroup();
			group.name = "Global Values";
			group.description = "realm wide";
			ConfigItem item = new ConfigItem();
			item.name = "MaxBufferSize";
			item.value = "1048576";
			group.ConfigItem = new ConfigItem[] { item };
			realm.RealmConfiguration = new ConfigGroup[] { group };
			RealmSecurityGroup secGroup = new RealmSecurityGroup();
			secGroup.RealmSecurityGroupEntry = new RealmSecurityGroupEntry();
			secGroup.RealmSecurityGroupEntry.groupname = "admins";
			// The subject and channel entries are left empty, so the checks below only count them,
			// which shows an empty entry still comes back as one element.
			secGroup.SecurityGroupSubjectEntry = new SecurityGroupSubjectEntry[] { new SecurityGroupSubjectEntry() };
			SecurityGroupReferenceEntry reference = new SecurityGroupReferenceEntry();
			reference.groupname = "operators";
			secGroup.SecurityGroupReferenceEntry = new SecurityGroupReferenceEntry[] { reference };
			realm.RealmSecurityGroupSet = new RealmSecurityGroup[] { secGroup };
			realm.ChannelSet = new ChannelEntry[] { new ChannelEntry() };
			realm.RealmInterfaces = new RealmInterfaceSet();

			XmlSerializer serializer = new XmlSerializer(typeof(NirvanaRealm));
			StringWriter text = new StringWriter();
			serializer.Serialize(text, realm);
			string xml = text.ToString();
			NirvanaRealm read = (NirvanaRealm)serializer.Deserialize(new StringReader(xml));

			// Only this check reads the raw text. Every other check reads the deserialised object,
			// which uses the same mapping in both directions, so a name changed consistently both
			// ways would not fail them.
			Assert.Contains("<ConfigGroup name=\"Global Values\"", xml);
			Assert.Equal("xmlRealm", read.name);
			Assert.Equal(new DateTime(2024, 5, 17), read.exportDate);
			ConfigGroup readGroup = Assert.Single(read.RealmConfiguration);
			Assert.Equal("realm wide", readGroup.description);
			ConfigItem readItem = Assert.Single(readGroup.ConfigItem);
			Assert.Equal("MaxBufferSize", readItem.name);
			Assert.Equal("1048576", readItem.value);
			RealmSecurityGroup readSec = Assert.Single(read.RealmSecurityGroupSet);
			Assert.Equal("admins", readSec.RealmSecurityGroupEntry.groupname);
			Assert.Single(readSec.SecurityGroupSubjectEntry);
			Assert.Equal("operators", Assert.Single(readSec.SecurityGroupReferenceEntry).groupname);
			Assert.Single(read.ChannelSet);
			Assert.NotNull(read.RealmInterfaces);
		}

	}
}
