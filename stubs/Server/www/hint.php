<html><body><p>hint</p></body></html>
