/*
 * Keeps the single list of active touch effects and a pool that recycles effect objects. addEffect
 * takes the first pooled effect that is not active, or creates and pools a new one, then
 * initialises it and appends it. frame removes effects that report expiry. draw renders each
 * effect and logs a failure without stopping the others. The removal helpers filter by surface, id
 * or component and walk backward, so RemoveAt never skips an entry. Removed effects stay pooled
 * for reuse.
 */
using System;
using System.Collections.Generic;

namespace appli.surface
{
	using mySystem.surface;
	using mySystem.ui;
	using mySystem.util;

	//タッチ(点滅演出)の管理クラス
	//タッチエフェクトは自身のSurface内で行われる演出なので、余計なindexの管理を行わない
	public class TouchEffectManager
	{
		protected static TouchEffectManager instance_;
		
		/// <summary>
		/// Active effects, drawn in the order they were added.
		/// </summary>
		public List<TouchEffect> effects = new List<TouchEffect>();
		
		/// <summary>
		/// Grows to the largest number of effects active at once and never shrinks.
		/// </summary>
		private List<TouchEffect> effectsBuffer_ = new List<TouchEffect>();	//表示済みのものからオブジェクトを回収する為ののバッファ
		
		private TouchEffectManager()
		{
		}
		
		public static TouchEffectManager getInstance()
		{
			if(instance_ != null)return instance_;
			instance_ = new TouchEffectManager();
			return instance_;
		}
		
		public void add(TouchEffect effect)
		{
			effects.Add(effect);
		}
		
		public void frame()
		{
			// Walking backward means removing index i does not shift entries that have not been
			// visited yet.
			for(int i = effects.Count - 1; i >= 0; i--)
			{
				bool endOfEffect = effects[i].frame();
				if(endOfEffect)
				{
					effects.RemoveAt(i);
					continue;
				}
			}
		}
		
		public void draw(Graphics g)
		{
			for(int i = 0; i < effects.Count; i++)
			{
				try
				{
					effects[i].draw(g);
				}
				catch(Exception e)
				{
					// Exceptions are logged only when Config.PRINT is set. Either way, the loop
					// goes on to the next effect.
					if(mySystem.common.Config.PRINT)
					{
						Log.println(e);
					}
				}
			}
		}
		
		public void clear()
		{
			for(int i = effects.Count - 1; i >= 0; i--)
			{
				removeEffect(i);
			}
			effects.Clear();
		}
		
		public void removeEffect(TouchEffect effect)
		{
			// Removes the first matching reference. The object stays in the pool and can be
			// reused.
			effects.Remove(effect);
		}
		
		public void removeEffect(int index)
		{
			effects.RemoveAt(index);
		}
		
		public void removeSurface(SurfaceBase surface)
		{
			for(int i = effects.Count - 1; i >= 0; i--)
			{
				if(effects[i].surface_ == surface)
				{
					removeEffect(i);
				}
			}
		}
		
		public void removeId(int id)
		{
			for(int i = effects.Count - 1; i >= 0; i--)
			{
				if(effects[i].id_ == id)
				{
					removeEffect(i);
				}
			}
		}
		
		//指定したSurfaceにあるコンポーネントIDのものを削除する。(他のSurfaceには作用しない)
		public void removeComponentId(SurfaceBase surface, int componentId)
		{
			for(int i = effects.Count - 1; i >= 0; i--)
			{
				TouchEffect effect = effects[i];
				if(effect.surface_ == surface && TouchComponent.getId(effect.key_) == componentId)
				{
					removeEffect(i);
				}
			}
		}
		
		//指定したSurfaceにあるコンポーネントキーのものを削除する。(他のSurfaceには作用しない)
		public void removeComponentKey(SurfaceBase surface, long componentKey)
		{
			for(int i = effects.Count - 1; i >= 0; i--)
			{
				TouchEffect effect = effects[i];
				if(effect.surface_ == surface && effect.key_ == componentKey)
				{
					removeEffect(i);
				}
			}
		}
		
		public TouchEffect addEffect(SurfaceBase surface, int id, float x, float y, TouchComponent component)
		{
			return addEffect(surface, id, x, y, component, null);
		}
		
		//追加情報を扱う場合、idと都度参照先を記憶するタイプのものを使用する
		public TouchEffect addEffect(SurfaceBase surface, int id, float x, float y, TouchComponent component, object arg)
		{
			TouchEffect resultEffect = null;
			for(int i = 0; i < effectsBuffer_.Count; i++)
			{
				TouchEffect effect = effectsBuffer_[i];
				// An effect is free when it is not in the active list. Example: pool [A,B] with
				// [A] active reuses B.
				if(effects.Contains(effect))
					continue;
				resultEffect = effect;
				break;
			}
			
			//バッファがなければ、新規に作る
			if(resultEffect == null)
				effectsBuffer_.Add(resultEffect = new TouchEffect());
			
			resultEffect.init(surface, id, x, y, component, arg);
			
			add(resultEffect);
			
			return resultEffect;
		}
	}
}
