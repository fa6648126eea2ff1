using System;
using com.lanritro.nirvana.client;
using Xunit;

namespace nAdminAPI.Tests
{
	/// <summary>
	/// The URL forms sessions are built from.
	/// </summary>
	public class ClientTests
	{
		[Fact]
		public void SessionAttributesRefuseAUrlWithoutAPort()
		{
			Assert.Throws<nIllegalArgumentException>(() => new nSessionAttributes("nsp://127.0.0.1"));
			Assert.Throws<nIllegalArgumentException>(() => new nSessionAttributes("nsp://127.0.0.1:notaport"));
		}
	}
}
