/*
 * A media resource that also hands out its contents as an Image.
 */
using UnityEngine;
using mySystem;
using mySystem.resource;
using mySystem.surface;
using system;

namespace mySystem.ui
{
	// 画像
	public interface MediaImage : MediaResource
	{
		Image getImage();
	}
}
