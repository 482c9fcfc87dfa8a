/*
 * Static catalogue of relative resource paths and name prefixes for the asset bundle dependency
 * list, shader list, Lua scripts, font, first-load view and texts, default model and raw files.
 * RawDirFileListPath is built from RawDirPath. It relies on RawDirPath being declared above it,
 * because static field initializers run in textual order.
 */
using Zero.Game;

namespace Game
{
	public class GameCommPaths
	{
        public static readonly string ABDepListFilePath=	"assetbundleDepList";
        public static readonly string ShaderListFilePath=	"XG/Shader/ShaderList";

		//Lua相关路径
		public static readonly string LuaListPrePath = "Zero/Lua/";
		public static readonly string LuaListFilePath = "Zero/Lua/lua";

		public static readonly string FontFilePath = "XG/Font/HKYTW7";

		//第一个载入窗口文件的路径
		public static readonly string FirstLoadViewFilePath =		"XG/UI/Module/FirstLoad/UFirstLoadView";//view
		public static readonly string FirstLoadTextsFilePath =	"XG/Xml/GameLoadingTexts";//首次加载提示文件路径

		//默认模型的路径
        public static readonly string DefaultModelFilePath = "Zero/Model/DefaultModel"; //load

		//包含所有从Sprite拷贝或者合并的Atlas的文件的前缀
		public static readonly string UIAtlasFromSpritePackerFilePath = "uiatlas";
	
		//shader包的相对路径名
		public static readonly string ShaderFilePath = "shader";

		//Raw目录的相对路径名
		public static readonly string RawDirPath = "XG/Raw";
		//Raw目录下的文件列表名
		public static readonly string RawDirFileListPath = RawDirPath + "/filelist.assetbundle";

		//加载首个自动消失面板中的tip数据文件路径
		public static readonly string LoadingTipsDataFilePath = "Zero/Xml/SysLoading_tips.assetbundle";
	}
}
