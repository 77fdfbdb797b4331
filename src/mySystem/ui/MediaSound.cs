/*
 * A media resource whose sound is returned as a plain object, so callers must cast it themselves.
 */
using mySystem.resource;
using mySystem.ui;
using mySystem.surface;
using mySystem.io;
using system;
using mySystem.util;
using mySystem;
using UnityEngine;

namespace mySystem.ui
{
	// サウンド
	public interface MediaSound : MediaResource
	{
		object getSound();
	}
}
