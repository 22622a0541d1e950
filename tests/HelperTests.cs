/*
 * Checks small helpers through the engine harness: a frame-rate meter timed in real seconds, debug
 * rectangles recorded as line segments, a text hash compared with the platform MD5, and an XML
 * response parser on good, empty and malformed input.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using UnityEngine;
using Xunit;

// Helpers: FpsMeter, DebugEx, Md5.hash, BackEndResponseParser.
public class HelperTests : EngineTest
{
	[Fact]
	public void FpsMeterCountsFramesPerRealSecond()
	{
		FpsMeter m = new FpsMeter();
		// With time scale 0, game time stands still, so an FPS near 50 shows the meter counts real
		// time; 100 frames are too few for HasFPS, while 200 are enough.
		Time.timeScale = 0;
		for (int i = 0; i < 100; i++) { Player.RunFrame(); m.Update(); }
		Assert.False(m.HasFPS());
		Assert.InRange(m.GetFPS(), 49, 52);
		for (int i = 0; i < 100; i++) { Player.RunFrame(); m.Update(); }
		Assert.True(m.HasFPS());
		Assert.InRange(m.GetFPS(), 49, 52);
	}

	[Fact]
	public void DebugExDrawsRectsQuietly()
	{
		// a 4 by 2 rectangle about (5,1,5), across the up normal
		DebugEx.DrawRect(new Vector3(5, 1, 5), Vector3.up, 4, 2, Color.red);
		// The rectangle is drawn as four edge segments, each end 2 from the centre in x and 1 in
		// z, so the edge lengths sum to 4+2+4+2 = 12.
		Assert.Equal(4, Player.Lines.Count);
		float around = 0;
		foreach (Vector3[] l in Player.Lines)
		{
			foreach (Vector3 p in l)
			{
				Assert.Equal(1f, p.y, 4);
				Assert.Equal(2f, Mathf.Abs(p.x - 5), 4);
				Assert.Equal(1f, Mathf.Abs(p.z - 5), 4);
			}
			around += Vector3.Distance(l[0], l[1]);
		}
		Assert.Equal(12f, around, 4);
		DebugEx.DrawRectXZ(Vector3.one, 2, 3, Color.green);
		DebugEx.DrawRectCrossXZ(Vector3.one, 2, 3, Color.blue);
		Assert.Empty(Player.Logs);
	}

	[Fact]
	public void Md5HashIsLowerHexOfSystemMd5()
	{
		Assert.Equal("9e107d9d372bb6826bd81d3542a419d6", Md5.hash("The quick brown fox jumps over the lazy dog"));
		// Empty and non-ASCII text pin the input to UTF-8 bytes and the output to lower-case hex.
		foreach (string s in new[] { "", "ñandú 1000" })
			Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant(), Md5.hash(s));
	}

	[Fact]
	public void ResponseParserReadsLastTextAndTokenUser()
	{
		Assert.Equal("ok", BackEndResponseParser.ParseFirstResponse("<?xml version=\"1.0\"?><root><a>first</a><b>ok</b></root>"));
		string token, user;
		Assert.True(BackEndResponseParser.ParseGetTokenResponse("<?xml version=\"1.0\"?><root><token>t0k</token><username>bob</username></root>", out token, out user));
		Assert.Equal("t0k", token);
		Assert.Equal("bob", user);
	}

	[Fact]
	public void ResponseParserOnEmptyAndMalformedInput()
	{
		// Text-free elements give an empty string, and missing token or username elements still
		// return true with empty outputs, while unbalanced XML or query-string text throws
		// XmlException.
		Assert.Equal("", BackEndResponseParser.ParseFirstResponse("<root/>"));
		string token, user;
		Assert.True(BackEndResponseParser.ParseGetTokenResponse("<root><other>x</other></root>", out token, out user));
		Assert.Equal("", token);
		Assert.Equal("", user);
		Assert.Throws<XmlException>(() => BackEndResponseParser.ParseFirstResponse("<root><a>x</a>"));
		Assert.Throws<XmlException>(() => BackEndResponseParser.ParseGetTokenResponse("result=success&key=1", out token, out user));
	}
}
