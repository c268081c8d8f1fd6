// Stand-in for the engine's Material: holds its shader, colours and textures.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "";
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			floats = new Dictionary<string, float>(source.floats);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}
}
