/*
 * Media that offers a pair of calls, use and unuse, with no return values.
 */
using UnityEngine;
using mySystem;
using mySystem.resource;
using mySystem.surface;
using system;

namespace mySystem.ui
{
	public interface MediaResource
	{
		void use();
		void unuse();
	}
}
