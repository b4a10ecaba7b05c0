// Namespaces of the project that the scripts name only in using lines; their types are not part of
// these scripts.
namespace BuildSettings { }
namespace PublicDefine { }
namespace Tool { }
namespace XmlDataManager { }
