/*
 * Describes one packer entry by its source asset and packed sprite. The name comes from the target
 * sprite, then the source, else an empty string. CompareTo orders entries by that name, so sorting
 * is alphabetical.
 */
using System;
using UnityEngine;


namespace SimpleSpritePacker
{
	[Serializable]
	public class SPSpriteInfo: IComparable<SPSpriteInfo>
	{
		public UnityEngine.Object source;
		public Sprite targetSprite;

		public string name {
			get {
				if (targetSprite!=null) {
					return targetSprite.name;
				}
				else if (source!=null) {
					return source.name;
				}
				else {
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// A source that is neither Texture2D nor Sprite gives zero, even when targetSprite is set.
		/// </summary>
		public Vector2 sizeForComparison {
			get {
				if (source!=null) {
					if (source is Texture2D) {
						return new Vector2((source as Texture2D).width, (source as Texture2D).height);
					}
					else if (source is Sprite) {
						return (source as Sprite).rect.size;
					}
				} else if (targetSprite!=null) {
					return targetSprite.rect.size;
				}
				return Vector2.zero;
			}
		}

		public int CompareTo(SPSpriteInfo other)
		{
			return name.CompareTo(other.name);
		}
	}
}
