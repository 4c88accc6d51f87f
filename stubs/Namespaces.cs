// Stand-ins for the ad SDK (AdUnion) and JsonFx.Json: the scripts name their namespaces and call nothing of either.
namespace AdUnion
{
}

namespace JsonFx.Json
{
}
