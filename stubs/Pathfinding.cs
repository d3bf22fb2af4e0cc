// Stand-in for the A* Pathfinding package: the scripts only write `using Pathfinding;`.
namespace Pathfinding { }
