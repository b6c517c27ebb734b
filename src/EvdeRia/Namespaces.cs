// usings in src/ name these namespaces, but no type from them is used: they are declared empty.

namespace ML.Data
{
}

namespace ML.Engine.Manager
{
}

namespace protobuf
{
}

namespace EvdeRia.protobuf
{
}

namespace ADSDKConfig
{
}
