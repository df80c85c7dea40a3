<html><body><p>header</p></body></html>
