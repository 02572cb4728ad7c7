// The sign-in code reads server trees through TreeNodeHelper: the same readers as ElmenexHelpers.
global using TreeNodeHelper = ElmenexHelpers;
