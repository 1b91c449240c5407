// Stand-in for the Google Play Games plug-in: the game only names its namespaces in using lines.
namespace GooglePlayGames
{
}

namespace GooglePlayGames.BasicApi
{
}
