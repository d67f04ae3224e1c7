// The namespaces that files of the tree import by `using` but that hold nothing the tree calls.
namespace MyClassLibrary {}
namespace MyExtensions {}
namespace ShapeLib {}
